// Stand-in for the DistanceTool editor plug-in: a marker holding the two points whose distance it measures.
using UnityEngine;

public class DistanceTool : MonoBehaviour
{
    public Vector3 startPoint;
    public Vector3 endPoint;
}
