/*
 * Asks, when the object starts, whether writing to external storage is permitted.
 */
using UnityEngine;

public class CheckPermission : MonoBehaviour
{
    void Start()
    {
        UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE);
    }
}
