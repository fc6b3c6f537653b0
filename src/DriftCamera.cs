/*
 * Each LateUpdate eases the camera toward a point behind and above its target and copies the
 * target's rotation; a rate of 10 at 0.02 s frames closes 20% of the gap per frame.
 */
using UnityEngine;

public class DriftCamera : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float distance;
    [SerializeField]
    private float height;
    [SerializeField]
    private float catchUpRate;

    void LateUpdate()
    {
        Vector3 goal = target.position - target.forward * distance + target.up * height;
        transform.position += (goal - transform.position) * (catchUpRate * Time.deltaTime);
        transform.rotation = target.rotation;
    }
}
