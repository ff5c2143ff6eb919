using System;
using System.Collections.Generic;
using UnityEngine;

public class Slime : MonoBehaviour
{
    public List<GameObject> PointsSpans;
    public GameObject SlimeTake;
    int Splits = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Every slime, including copies made by splitting, starts at half size and grows about
        // 0.04 per second.
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        if (transform.localScale.x >= 1f)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localScale.x <= 1) transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 0.04f, transform.localScale.y + Time.deltaTime * 0.04f, transform.localScale.z + Time.deltaTime * 0.04f);      
    }

    public void SpawnSlimers(String parentTag)
    {
        // A slime must reach full size to split, and Splits lets it split only once.
        if(transform.localScale.x >= 1 && Splits==0)
        {
            Splits++;
            for (int i = 0; i < PointsSpans.Count; i++)
            {
                // The copy is cloned from this object, so it keeps this Slime and its spawn points
                // and can split again later.
                GameObject Enemy = Instantiate(gameObject, PointsSpans[i].transform.position, transform.rotation);
                Enemy.tag = parentTag;
                // Copies start with 5 kill points and the same tag as the parent, so they stay
                // converted.
                Enemy.GetComponent<Hp_System>().HpInfected = 5;
                Enemy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }
  
    }
}
