/*
 * Receiver for FortuneEvent; it adds no accessors, only a single-member eType.
 */
using UnityEngine;
namespace NetRecive
{
    public class FortuneEvent : NetReciveData
    {
        public enum eType
        {
            Count
        }
        public FortuneEvent() {}
    }
}
