/*
 * Loads shared resources synchronously through the resource holder's loader when the module wakes,
 * after the audio holding step.
 */
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class CommonResModule : AbstractModule
    {

        protected override void OnComAwake()
        {

            this.HolderCommondAudio();
            ResHolder.S.loader.LoadSync();

        }  

        private void HolderCommondAudio()
        {
              
        }


        string[] Shders = new string[] { "ColorBlend", "WaterWave" };
    }


}
