/*
 * Response type for the echo request; it declares only an enum and no readers.
 */
using UnityEngine;

namespace NetRecive {

    public class CheckServerConnect : NetReciveData {

        public CheckServerConnect() {
           
		}
        public enum eType {
            MaxCount,
        }

    }
}
