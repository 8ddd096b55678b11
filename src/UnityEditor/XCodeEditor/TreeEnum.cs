namespace UnityEditor.XCodeEditor
{
    /// <summary>
    /// Names match the source-tree values an Xcode project uses to resolve file paths.
    /// </summary>
    public enum TreeEnum
    {
        ABSOLUTE,			/* Files referenced with absolute paths. */
        GROUP,			    /* Files referenced relative to their parent group. */
        BUILT_PRODUCTS_DIR,	/* Files referenced relative to the Xcode built products directory. */
        DEVELOPER_DIR,	    /* Files referenced relative to the Xcode developer tools directory. */
        SDKROOT,			/* Files referenced relative to the currently selected SDK root. */
        SOURCE_ROOT,	    /* Files referenced relative to the source tree root. */
    }
}
