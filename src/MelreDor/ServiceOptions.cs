/*
 * Component holding a ServiceMode, which Unity's Reset sets to Local in the editor.
 */
using UnityEngine;

namespace MelreDor
{
    public class ServiceOptions : MonoBehaviour
    {
        [SerializeField]
        public ServiceMode Mode;
        private void Reset()
        {
            Mode = ServiceMode.Local;
        }
    }
}
