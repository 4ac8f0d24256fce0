/*
 * Declares private fields for an observable, a key-event delegate and its event, a print delegate,
 * a key-code array and a time value.
 */
using UnityEngine;
using System;
using Qarth;
using DG.Tweening;

namespace SydaTia.Game
{
    public class TestUniRx : MonoBehaviour
    {
        private IObservable<long> m_Observable;
        private delegate bool KeyEvent(KeyCode key);
        private event KeyEvent keyEvent;

        PrintFunc printFunc;
        delegate void PrintFunc(long args);



        System.Array keycodeArray;

        float timeSinceStart;
    }
}
