// Stand-in for the standard assets' blur image effect (UnityStandardAssets.ImageEffects.Blur).
// There is no renderer, so it only holds its blur size.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
		public float blurSize;
	}
}
