// Stand-in for NGUI's UIAtlas: a blank atlas, any sprite name goes.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
