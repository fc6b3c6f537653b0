/*
 * Moves the taxi over a sphere. Each physics step it points the taxi's up axis at the origin, adds
 * a force of gravityCoef times 10 directed away from the origin, and moves the taxi forward by the
 * vertical input.
 */
using UnityEngine;

public class TaxiControlsSc : MonoBehaviour
{
    private Rigidbody rb;

    [SerializeField]
    private float speed;

    [SerializeField]
    private float gravityCoef;

    private float horizontal;
    private float vertical;

    
    // Start is called before the first frame update
    void Start()
    {
        
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        // Vertical input is scaled by speed here and by fixedDeltaTime when applied. For example,
        // speed 20 at full input covers 20 units per second.
        vertical = Input.GetAxis("Vertical") * speed;

        Debug.Log(vertical);
    }

    private void FixedUpdate()
    {
        transform.up = -transform.position.normalized;
        rb.AddForce(-transform.up * gravityCoef * 10);
        //move
        Vector3 movement = transform.position+transform.forward * vertical * Time.fixedDeltaTime;
        // The position is set directly, so this forward motion bypasses the Rigidbody's velocity.
        transform.position = movement;
        

    }
}
