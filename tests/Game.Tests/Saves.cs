// Test helper: a save folder prepared as a player's would be after some play: the tutorial done, the offline stamps
// now, and whatever the test changes in the saved GameData by hand.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Game.Tests
{
    /// <summary>
    /// Builds and reads save folders for tests. Prepared makes a save with the guides done and lets
    /// the host run two seconds and quit. It then reads the GameData.json found in that folder,
    /// stamps it, applies the caller's edit and writes it back. Read, Hotel, Coins and SetCoins
    /// work on that parsed JSON. Coin counts are kept as strings: a missing coin reads as "0", and
    /// SetCoins appends an entry when there is none.
    /// </summary>
    public static class Saves
    {
        public static string Prepared(Action<JsonNode> edit = null)
        {
            var dir = HostRun.NewSaveWithGuidesDone();
            HostRun.Start("wait 2\nquit", dir);
            var data = Read(dir);
            string now = DateTime.Now.ToString();
            data["m_LastOfflineTime"] = now;
            foreach (var hotel in data["m_AllHotelData"]["AllHotelDataList"].AsArray()) hotel["m_HotelLastOfflineTime"] = now;
            // The edit runs after the stamps, so it can overwrite them; a null edit is skipped.
            edit?.Invoke(data);
            File.WriteAllText(Path.Combine(dir, "GameData.json"), data.ToJsonString());
            return dir;
        }

        public static JsonNode Read(string dir) { return JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "GameData.json"))); }

        /// <summary>
        /// Indexes by list position, so id must be the hotel's place in AllHotelDataList.
        /// </summary>
        public static JsonNode Hotel(JsonNode data, int id) { return data["m_AllHotelData"]["AllHotelDataList"][id]; }

        public static string Coins(JsonNode data, int id)
        {
            var coin = data["m_CoinData"]["AllTypeCoinDataList"].AsArray().FirstOrDefault(c => (int)c["m_Id"] == id);
            return coin == null ? "0" : (string)coin["m_Count"];
        }

        public static void SetCoins(JsonNode data, int id, string count)
        {
            var list = data["m_CoinData"]["AllTypeCoinDataList"].AsArray();
            var coin = list.FirstOrDefault(c => (int)c["m_Id"] == id);
            // A new coin is appended at the end of the list with the count as a string, matching
            // what Coins casts back.
            if (coin == null) list.Add(new JsonObject { ["m_Id"] = id, ["m_Count"] = count });
            else coin["m_Count"] = count;
        }
    }
}
