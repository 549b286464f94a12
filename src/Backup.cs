/*
 * Serializable containers for a backup of the player's state: per-category lists of skin flags,
 * coin and tournament-key counts, and a PlayFabUserData record. DataBackUp.Init resets them all,
 * clearing the skin lists through InitSkin, zeroing the counters and creating an empty player
 * record.
 */
using System.Collections.Generic;


    [System.Serializable]
    public class DataSkinBackUp
    {
        public List<bool> headData;
        public List<bool> hatData;
        public List<bool> shoeData;
        public List<bool> glassData;
        public List<bool> ballData;
        public List<bool> stadiumData;
        public List<bool> skillData;

        /// <summary>
        /// Replaces every list with a new empty one, so all flags are dropped rather than set to
        /// false.
        /// </summary>
        public void InitSkin()
        {
            headData = new List<bool>();
            hatData = new List<bool>();
            shoeData = new List<bool>();
            glassData = new List<bool>();
            ballData = new List<bool>();
            stadiumData = new List<bool>();
            skillData = new List<bool>();
        }
    }

    [System.Serializable]
    public class DataBackUp
    {
        public DataSkinBackUp dataSkinBackUp;
        public int totalCoin;
        public int keyTournament;
        public PlayFabUserData currentPlayer;

        public void Init()
        {
            dataSkinBackUp.InitSkin();
            totalCoin = 0;
            keyTournament = 0;
            currentPlayer = new PlayFabUserData(string.Empty, string.Empty, 0, 0, 0,0,0);
        }
    }
