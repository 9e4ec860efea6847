// A plain stand-in for the Unity engine, not the engine itself: the built-in components that the
// game's scripts use. The ground is the plane y = 0 and the nav mesh covers it; there is no
// rendering, sound or animation, only the state the scripts read and the animator's states.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A sphere of radius around the object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get { return transform.position.y <= 0; } }

        /// <summary>
        /// Moves by motion, stopping on the ground.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            if (position.y < 0) position.y = 0;
            transform.position = position;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public void Move(Vector3 offset)
        {
            var position = transform.position + offset;
            position.y = 0;
            transform.position = position;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// The nearest point of the ground, when it is within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    /// <summary>
    /// The host gives a state to a trigger: the trigger enters it (leaving the one it was in), and
    /// when its time is over the state is left and its behaviours get OnStateExit. Parameters only
    /// drive animation, which the stand-in does not play.
    /// </summary>
    public class Animator : Behaviour
    {
        class State
        {
            public float length;
            public StateMachineBehaviour[] behaviours;
        }

        readonly Dictionary<string, State> states = new Dictionary<string, State>();
        State current;
        float timeLeft;

        public void AddState(string trigger, float length, params StateMachineBehaviour[] behaviours)
        {
            states[trigger] = new State { length = length, behaviours = behaviours };
        }

        public void SetTrigger(string name)
        {
            if (!states.TryGetValue(name, out var state)) return;
            Exit();
            current = state;
            timeLeft = state.length;
        }

        public void SetFloat(string name, float value)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        internal void Tick()
        {
            if (current != null && (timeLeft -= Time.deltaTime) <= 0) Exit();
        }

        void Exit()
        {
            var state = current;
            current = null;
            if (state == null) return;
            foreach (var behaviour in state.behaviours) behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }
}
