/*
 * Rotates the object tagged TankContainer about its Y axis as the pointer drags horizontally; for
 * example, delta.x 10 with speed 0.5 turns it by -5 degrees.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TPGrageble : MonoBehaviour
{
    public float speed;
    public Transform tankContainer;

    void Start()
    {
        tankContainer = GameObject.FindGameObjectWithTag("TankContainer").transform;
    }

    public void onGrag(BaseEventData eventData)
    {
        float angle = ((PointerEventData)eventData).delta.x * speed;
        tankContainer.Rotate(0, -angle, 0);
    }
}
