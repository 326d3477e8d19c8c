/*
 * Adds Rigidbody2D bodies to this object's first two children. After 0.1 s, it moves the object
 * toward the object named mixerChild at a speed that grows every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sliceManager : MonoBehaviour
{
    public Color32 SliceColor;
    private bool isMove;
    private float speed;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(moveWait());
        transform.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
        transform.GetChild(1).gameObject.AddComponent<Rigidbody2D>();
    }

    IEnumerator moveWait (){
        yield return new WaitForSeconds(0.1f);
        isMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(isMove){
            // The speed grows per frame, not per second, so after 60 frames it is 48 units per
            // second. An object named mixerChild must exist, or Find returns null.
            speed += 0.8f;
            transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("mixerChild").transform.position, speed * Time.deltaTime);
        }
    }
}
