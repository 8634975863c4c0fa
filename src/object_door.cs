using UnityEngine;

public class object_door : MonoBehaviour {

    public float Speed = 2f;
    public Vector3 NewLocalCoords;
    public Vector3 NewEulerAngles;

    private Transform t;
    private bool opened;
    private bool sndPlayed;

	void Start ()
    {
        t = transform;
        // Offsets set in the Inspector are turned into world targets once, so the door must not be
        // moved before Start.
        NewLocalCoords = t.position + NewLocalCoords;
        NewEulerAngles = t.eulerAngles + NewEulerAngles;
    }
	
	void Update ()
    {
	    if (opened == true)
        {
            t.position = Vector3.MoveTowards(t.position, NewLocalCoords, Time.deltaTime * Speed);
            // Euler angles are moved component-wise and can wrap at 360, so a target needing a
            // wrap may travel the long way round.
            t.eulerAngles = Vector3.MoveTowards(t.eulerAngles, NewEulerAngles, Time.deltaTime * Speed);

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
