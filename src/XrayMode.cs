using UnityEngine;
using System;

/// <summary>
/// The x-ray view's component; DorroTorUI only holds a reference to it.
/// </summary>
[Serializable]
public class XrayMode : MonoBehaviour
{
}
