// Stand-in for TextMeshPro's text component: it holds its text.
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : Component
	{
		public string text;
	}
}
