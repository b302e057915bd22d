/*
 * Response type for a withdrawal-cancel request; it adds no readers of its own.
 */
using UnityEngine;

namespace NetRecive {

    public class CancelWithDrawal : NetReciveData {

        public enum eType {
			MaxCount
        };

        public CancelWithDrawal() {
           
        }

        
    }
}
