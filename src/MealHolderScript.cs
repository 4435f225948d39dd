using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks held meals in push order, separate from the holder's transform children.
/// </summary>
public class MealHolderScript : MonoBehaviour
{
    Stack<GameObject> mealStack = new Stack<GameObject>();
    // Start is called before the first frame update
    void Start()
    {

    }

    public int Size()
    {
        return mealStack.Count;
    }

    public GameObject Pop()
    {
        return mealStack.Pop();
    }

    public void Push(GameObject go)
    {
        mealStack.Push(go);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
