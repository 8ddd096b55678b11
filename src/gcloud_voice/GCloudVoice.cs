/*
 * Lazily creates one GCloudVoiceEngine on the first GetEngine call and returns that same instance
 * afterward.
 */
namespace gcloud_voice {

    class GCloudVoice {
        private static IGCloudVoice instance = null;

        public static IGCloudVoice GetEngine()
        {
            if (instance == null) {
                instance = new GCloudVoiceEngine();
            }
            return instance;
        }
    }
}
