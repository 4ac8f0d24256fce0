/*
 * Pairs a key code with an action in a chainable holder. BindingKeyValue sets both values,
 * ReplaceKey and ReplaceValue change one each, and every setter returns the same instance.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class MyActionHandler
    {
        public KeyCode keyCode;

        public Qarth.Run keycodeRun;

        public KeyCode currentKey
        {
            get { return keyCode; }
        }

        public Qarth.Run currentAction
        {
            get { return keycodeRun; }
        }

        /// <summary>
        /// Returns a fresh, unbound handler that copies nothing from this one.
        /// </summary>
        public MyActionHandler Creat()
        {
            return new MyActionHandler();
        }

        public MyActionHandler BindingKeyValue(KeyCode key, Qarth.Run value)
        {
            this.keyCode = key;
            this.keycodeRun = value;
            return this;
        }

        public MyActionHandler ReplaceKey(KeyCode key)
        {
            keyCode = key;
            return this;
        }

        public MyActionHandler ReplaceValue(Qarth.Run value)
        {
            this.keycodeRun = value;
            return this;
        }
    }
}
