// Stand-in for UnityEngine.Camera and RectTransformUtility: an orthographic projection through the
// camera's position onto the Screen.width x Screen.height pixels; the camera's rotation is ignored.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float m_orthographicSize = 5f;

        internal bool orthographic { get; set; }

        // Half the visible height in world units.
        public float orthographicSize
        {
            get { return m_orthographicSize; }
            set { m_orthographicSize = value; }
        }

        // World units to pixels.
        float PixelsPerUnit
        {
            get { return Screen.height / (2f * m_orthographicSize); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit,
                eye.z + position.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(
                (position.x - eye.x) * PixelsPerUnit + Screen.width / 2f,
                (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f,
                position.z - eye.z);
        }
    }

    public static class RectTransformUtility
    {
        // Without a camera (an overlay canvas) world and screen points coincide.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}
