/*
 * Keeps the camera centred between two targets, moving toward their midpoint and widening its
 * orthographic view as their horizontal gap grows.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public Transform[] targets;
    [SerializeField]
    private Vector3 offset;
    [SerializeField]
    private Vector3 middlePoint;
    [SerializeField]
    private Camera myCamera;
    ScreenShake shake;

    // Use this for initialization
    void Start()
    {
        offset = new Vector3(0, 0, -1);
        shake = gameObject.GetComponentInChildren<ScreenShake>();
        myCamera = gameObject.GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the x gap sets the zoom: a 20-unit gap gives size 8, while any gap up to 12.5 units
        // keeps the minimum size of 5.
        Vector3 zoom = targets[0].position - targets[1].position;
        CheckZoom(zoom);
        middlePoint = Vector3.Lerp(targets[0].position, targets[1].position, 0.5f) + offset;
        // Moving at most 0.5 units per frame makes the camera ease toward the midpoint instead of
        // snapping.
        transform.position = Vector3.MoveTowards(transform.position, middlePoint, 0.5f);
    }

    public void SetTargets(Transform t1, Transform t2)
    {
        targets[0] = t1;
        targets[1] = t2;
    }

    public Transform[] GetTargets()
    {
        return targets;
    }

    private void CheckZoom(Vector3 zoom)
    {
        if (Mathf.Abs(zoom.x * 0.4f) <= 5f)
            SetOrthographicSize(5f);
        else
            SetOrthographicSize(Mathf.Abs(zoom.x * 0.4f));
    }

    private void SetOrthographicSize(float size)
    {
        myCamera.orthographicSize = size;
    }
}
