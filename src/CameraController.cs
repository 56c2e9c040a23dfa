using UnityEngine;

/// <summary>
/// Turns the camera's yaw with decaying mouse input, then aims it at the target.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Transform target;

    [SerializeField]
    [Range(0f, 1f)]
    private float _lerpRate;

    private float _xRotation;
    private float _yRotation;
    private void Rotate(float xMovement, float yMovement)
    {
        _xRotation += xMovement;
        _yRotation += yMovement;
    }

    void Start()
    {
        InputManager.MouseMoved += Rotate;
    }

    void Update()
    {
        // Each frame keeps (1 - _lerpRate) of the input: at rate 0.1, 10 becomes 9.
        _xRotation = Mathf.Lerp(_xRotation, 0, _lerpRate);
        _yRotation = Mathf.Lerp(_yRotation, 0, _lerpRate);
        transform.eulerAngles += new Vector3(0f, _xRotation, 0f);
        transform.LookAt(target);

    }

    private void OnDestroy()
    {
        // Unsubscribes from the static event so a destroyed camera is not called back.
        InputManager.MouseMoved -= Rotate;
    }
}
