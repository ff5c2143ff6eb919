// Stand-in for the Unity engine: the built-in components that the scripts use.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float fieldOfView = 60;

        // The first active camera tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Material
    {
        public Color color;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color") color = value;
        }
    }

    public class Renderer : Component
    {
        // Each renderer has its own material; Instantiate gives the copy a new one.
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    // Two colliders touch when their centres are closer than the sum of their radii.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }
}
