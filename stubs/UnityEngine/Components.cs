// Stand-in for UnityEngine's built-in components: Rigidbody, Collider, Collision, Camera, Animator,
// Animation, AudioSource and AudioClip. Plain: no collision detection (the host reports contacts), no
// drawing, no animation and no sound.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;

        // One physics step: a body that is not kinematic moves by its velocity, under gravity where it uses it.
        internal void step(float dt)
        {
            if (!isKinematic)
            {
                if (useGravity)
                {
                    velocity.y -= 9.81f * dt;
                }
                transform.position = transform.position + velocity * dt;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Component
    {
        public int pixelHeight = 1080;
        private const float m_fieldOfView = 60f;
        private const float m_aspect = 16f / 9f;

        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindWithTag("MainCamera");
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Pixels from the bottom left of the screen, and z the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float scale = pixelHeight / 2f / (float)System.Math.Tan(m_fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(pixelHeight * m_aspect / 2 + p.x / p.z * scale, pixelHeight / 2f + p.y / p.z * scale, p.z);
        }
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }

    public class Animation : Component
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }
}
