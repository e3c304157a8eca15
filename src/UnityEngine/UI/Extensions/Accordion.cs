using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Adding this component also adds the required layout, fitter and toggle group. This class
    /// only stores the transition settings.
    /// </summary>
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    public class Accordion : MonoBehaviour
    {
        
        [SerializeField]
        private Transition m_Transition;
        public enum Transition
        {
            Instant,
            Tween
        }

        [SerializeField]
        private float m_TransitionDuration = 0.3f;
        /// <summary>
        /// How long the tween should take  in seconds
        /// </summary>
        /// <value>The transition duration.</value>
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }

        /// <summary>
        /// The kind of transition used.
        /// </summary>
        /// <value>The transition.</value>
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }

    }
}
