using UnityEngine;
using System;

using ValleRia.Core;

namespace ValleRia.Unity.Ads.Networks
{
    public class SupersonicHelper
    {
        public SupersonicHelper()
        {
        }

        /// <summary>
        /// Creates a persistent object carrying SupersonicEvents, so SDK callbacks survive scene
        /// changes. Each call adds another such object.
        /// </summary>
        public void Init()
        {
            //Create SupersonicEventHandler Game Object
            GameObject eventHandler = new GameObject("SupersonicHelper");

            //Add the SupersonicEvents component to the SupersonicEventHandler
            eventHandler.AddComponent<SupersonicEvents>();

            //Don't destroy the SupersonicEventHandler GameObject throughout the game
            UnityEngine.Object.DontDestroyOnLoad(eventHandler);

            SW.Logger.Info("SupersonicHelper initialized");
        }
    }
}
