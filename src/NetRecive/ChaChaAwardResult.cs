/*
 * Response type for the award record request; it declares no readers of its own.
 */
using UnityEngine;

namespace NetRecive {

    public class ChaChaAwardResult : NetReciveData {

        public ChaChaAwardResult() {
           
        }
        
        

	}
}
