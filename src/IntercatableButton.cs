using UnityEngine;

public class IntercatableButton : MonoBehaviour
{
    public Transform target;
    public Transform canvas;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            target = other.transform;
        }
        // Shown for any collider entering; target changes only for Player-tagged ones.
        canvas.gameObject.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
