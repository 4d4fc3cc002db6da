// Stands in for Prime31's MonoBehaviourGUI, the base of its demo GUI scripts: a MonoBehaviour that
// draws nothing.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
