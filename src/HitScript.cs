using UnityEngine;

public class HitScript : MonoBehaviour
{
    public AudioSource hitSound;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Skips while the sound still plays, so rapid contacts do not restart it.
        if(!hitSound.isPlaying)
        hitSound.Play();
    }
}
