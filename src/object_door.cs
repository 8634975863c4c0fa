using UnityEngine;

public class object_door : MonoBehaviour {

    public float Speed = 2f;
    public Vector3 NewLocalCoords;
    public Vector3 NewEulerAngles;

    private Transform t;
    private bool opened;
    private bool sndPlayed;
    private Vector3 angles;

	void Start ()
    {
        t = transform;
        // Offsets set in the Inspector are turned into world targets once, so the door must not be
        // moved before Start.
        NewLocalCoords = t.position + NewLocalCoords;
        angles = t.eulerAngles;
        NewEulerAngles = angles + NewEulerAngles;
    }
	
	void Update ()
    {
	    if (opened == true)
        {
            t.position = Vector3.MoveTowards(t.position, NewLocalCoords, Time.deltaTime * Speed);
            // The angles are moved here and not read back, since the engine reads them back
            // wrapped into 0..360 and a target outside that range would never be reached.
            t.eulerAngles = angles = Vector3.MoveTowards(angles, NewEulerAngles, Time.deltaTime * Speed);

            if (sndPlayed == false)
            {
                if (GetComponent<AudioSource>() != null) { GetComponent<AudioSource>().Play(); }
                sndPlayed = true;
            }
        }
	}

    /// <summary>
    /// Reached by SendMessage; calling it again is harmless because the sound plays only once.
    /// </summary>
    void Open()
    {
        opened = true;
    }
}
