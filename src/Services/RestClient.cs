using System.Net.Http;
namespace Yatzy.Services
{
    class RestClient
    {
        public RestClient()
        {
        }
    }

    public class RestService
    {

        private HttpClient client;
        public RestService()
        {
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;
        }
    }
}
