/*
 * Defines a serializable pair of double coordinates whose constructor defaults both to zero.
 */
using System;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    [Serializable]
    public struct BigVector2
    {
        public double x;
        public double y;

        public BigVector2(double X = 0d, double Y = 0d)
        {
            x = X;
            y = Y;
        }
    }
}
