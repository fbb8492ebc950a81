// Stand-in for the Tapjoy offer-wall plug-in: its button manager, which the shop only holds.
using UnityEngine;

public class TapjoyButtonManager : MonoBehaviour
{
}
