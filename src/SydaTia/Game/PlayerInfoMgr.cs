/*
 * Owns GameData persistence. Construction loads saved data, runs the first-run check on it and
 * then turns on auto save. The static event system and dirty recorder are shared.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<GameData>
    {
        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public PlayerInfoMgr()
        {
            Load();
            CheckFirstInit();
            EnableAutoSave();
        }


        protected void CheckFirstInit()
        {

        }
    }
}
