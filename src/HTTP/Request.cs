using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace HTTP
{
  /// <summary>
  /// One HTTP request, run on a worker thread by Send. state goes Waiting -> Reading (status known,
  /// body arriving) -> Done. Any HTTP status is a response; response stays null when no answer came
  /// (refused, unknown host, bad address).
  /// </summary>
  public class Request
  {
    static readonly HttpClient client = new HttpClient();

    public string method;
    public string uri;
    public Response response;
    public RequestState state = RequestState.Waiting;

    public Request(string method, string uri)
    {
      this.method = method;
      this.uri = uri;
    }

    public bool isDone
    {
      get { return state == RequestState.Done; }
    }

    public void Send()
    {
      Thread thread = new Thread(Run);
      thread.IsBackground = true;
      thread.Start();
    }

    void Run()
    {
      try
      {
        using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method.ToUpperInvariant()), uri))
        using (HttpResponseMessage answer = client.Send(message, HttpCompletionOption.ResponseHeadersRead))
        using (Stream body = answer.Content.ReadAsStream())
        using (MemoryStream ms = new MemoryStream())
        {
          Response r = new Response();
          r.status = (int)answer.StatusCode;
          response = r;
          state = RequestState.Reading;

          byte[] buffer = new byte[4096];
          int bytesread;
          while ((bytesread = body.Read(buffer, 0, buffer.Length)) > 0)
          {
            ms.Write(buffer, 0, bytesread);
            r.length += bytesread;
          }
          r.bytes = ms.ToArray();
        }
      }
      catch (Exception e)
      {
        LOG.Debug("request {0} {1} exception: {2}", method, uri, e.Message);
        response = null;
      }
      state = RequestState.Done;
    }
  }

  public class Response
  {
    public int status;
    /// <summary>
    /// Bytes of the body received so far.
    /// </summary>
    public int length;
    public byte[] bytes;
  }
}
