/*
 * Declares a handler class whose constructor does nothing.
 */
using LitJson;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class BasicHandler
    { 
        public BasicHandler()
        {
        }
    }
}
