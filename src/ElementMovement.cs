/*
 * Rocks the object around its z axis. FirstOne and SecondOne each raise one flag and schedule the
 * other one second later, so Update eases alternately towards -45° and +45°.
 */
using UnityEngine;

public class ElementMovement : MonoBehaviour {

    bool first, second;


    void Start()
    {
        FirstOne();
    }

    void FirstOne()
    {
        first = true;
        second = false;
        Invoke("SecondOne", 1);
    }

    void SecondOne()
    {
        second = true;
        first = false;
        Invoke("FirstOne", 1);
    }


    void Update()
    {
        if (first)
        {
            // Using deltaTime as the Slerp fraction covers part of the remaining angle each frame,
            // so one second may end before the target is reached.
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.Euler(new Vector3(0f, 0f, -45)), Time.deltaTime);
        }
        if (second)
        {
            gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, Quaternion.Euler(new Vector3(0f, 0f, 45)), Time.deltaTime);
        }
    }
} 
