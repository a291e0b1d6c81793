// Stand-in for the Beautiful Transitions asset-store package: a transition in shows (activates) its
// object at once, a transition out hides it; nothing is animated.
using UnityEngine;

namespace BeautifulTransitions.Scripts.Transitions.Components.GameObject
{
    public class TransitionBase : MonoBehaviour
    {
        public void TransitionIn()
        {
            gameObject.SetActive(true);
        }

        public void TransitionOut()
        {
            gameObject.SetActive(false);
        }
    }

    public class TransitionMoveTraget : TransitionBase
    {
    }

    public class TransitionFade : TransitionBase
    {
    }
}
