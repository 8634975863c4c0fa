/*
 * Each frame, eases this object's scale toward one with Lerp while its x scale stays below one.
 */
using UnityEngine;

public class menu_scaleRescale : MonoBehaviour
{

    private Transform _t;

    void Start()
    {
        _t = transform;
    }

    void Update()
    {
        if (_t.localScale.x < 1f)
        {
            _t.localScale = Vector3.Lerp(_t.localScale, Vector3.one, Time.deltaTime * 4f);
        }
    }
}
