using UnityEngine;

public class TapjoyAnalyticController : MonoBehaviour
{
}
