using System;
using System.Net.Http;
using System.Text;
using System.Threading;

/// <summary>
/// Posts one JSON body to a URL on a worker thread; a failure is only logged.
/// </summary>
public class HttpSenderPost
{
	string url;
	string body;

	public HttpSenderPost(string url, string body)
	{
		this.url = url;
		this.body = body;
	}

	public void Send()
	{
		ThreadPool.QueueUserWorkItem(state => Post());
	}

	void Post()
	{
		try
		{
			using (HttpClient client = new HttpClient())
			using (StringContent content = new StringContent(body, Encoding.UTF8, "application/json"))
			using (HttpResponseMessage answer = client.PostAsync(url, content).Result)
			{
				LOG.Debug("post {0}: {1}", url, (int)answer.StatusCode);
			}
		}
		catch (Exception e)
		{
			LOG.Debug("post {0} failed: {1}", url, (e.InnerException ?? e).Message);
		}
	}
}
