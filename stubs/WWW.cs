// Stand-in for Unity's WWW: fetches its URL for real (HttpClient, which follows the proxy settings);
// text stays empty until the answer comes, and when none comes.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        readonly Task<string> answer;

        public WWW(string url) => answer = new HttpClient().GetStringAsync(url);

        public string text => answer.IsCompletedSuccessfully ? answer.Result : "";
    }
}
