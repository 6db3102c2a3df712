// Stand-in for Boo.Lang's Hash (the Boo runtime is not here): a Hashtable, which LitJson writes
// as a JSON object.
using System;
using System.Collections;

namespace Boo.Lang
{
    [Serializable]
    public class Hash : Hashtable
    {
        public Hash()
        {
        }

        public Hash(IDictionary other) : base(other)
        {
        }
    }
}
