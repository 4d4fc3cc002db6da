/*
 * Component with empty Start and Update bodies and one private flag.
 */
using UnityEngine;

public class FreeSpinPrefab : MonoBehaviour
{
    private bool preInitialize;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
