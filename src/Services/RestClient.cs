/*
 * Fetches a global high score list over HTTP and turns the JSON reply into WebsiteHighScore
 * objects. RestService keeps one HttpClient that all of its calls reuse. The request address is
 * built from Constants.WebsiteUrl plus the number of games, and the Items list of the parsed root
 * object is returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Yatzy.Models;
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
            // A response larger than 256000 bytes makes GetAsync throw, and the catch below turns
            // that into an empty list.
            client.MaxResponseContentBufferSize = 256000;
        }

        /// <summary>
        /// Fetches one global high score list (1, 2 or 3 games) from the website at
        /// Constants.WebsiteUrl. Returns an empty list when the site does not answer or answers
        /// with an error.
        /// </summary>
        public async Task<List<WebsiteHighScore>> GetWebsiteHighScoresAsync(int numberOfGames)
        {
            try
            {
                // TrimEnd removes any trailing slashes, so exactly one slash comes before
                // highscores; numberOfGames 2 gives base + "/highscores/2".
                var uri = new Uri(Constants.WebsiteUrl.TrimEnd('/') + "/highscores/" + numberOfGames);
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    var root = JsonConvert.DeserializeObject<WebsiteHighScore.WebsiteHighScoreRoot>(content);
                    // A null body or a missing Items field falls through to the empty list, just
                    // like a non-success status.
                    if (root?.Items != null)
                    {
                        return root.Items;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Website high scores: " + ex.Message);
            }

            return new List<WebsiteHighScore>();
        }
    }
}
