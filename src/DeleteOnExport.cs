/*
 * Holds a single inspector flag, on by default, with a warning header shown above it.
 */
using UnityEngine;

public class DeleteOnExport : MonoBehaviour 
{
	[Header("Warning: This node & children will be deleted when exporting through the Root Export system")]
	[Space(20)]
	public bool deleteOnExport = true;
}
