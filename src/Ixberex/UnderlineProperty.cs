/*
 * Plain data holder for an underline: colour, position, width, height and pivot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{

    class UnderlineProperty
    {
        public Color _color;
        public Vector3 _position;
        public float _width;
        public float _height;
        public Vector2 _privot;
    }
}
