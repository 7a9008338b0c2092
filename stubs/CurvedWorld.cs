// Stand-in for the VacuumShaders Curved World asset (VacuumShaders.CurvedWorld): its components
// with the fields src/ sets; nothing is bent since nothing is drawn. Written from what src/ uses.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public Transform pivotPoint;
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Z;
    }

    public class CurvedWorld_EagleEye : MonoBehaviour
    {
        public float fieldOfView = 60f;
    }
}
