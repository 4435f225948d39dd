/*
 * Base for objects that respond when used, either alone or with a GameObject such as a meal
 * holder.
 */
using UnityEngine;

public abstract class Interactable : MonoBehaviour
{
    public abstract int Interact();
    public abstract int Interact(GameObject go);
}
