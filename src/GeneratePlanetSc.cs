/*
 * Scatters buildingCount copies of a building prefab over a sphere centred at the origin. The
 * radius comes from the world object's X scale. Each copy is placed at a random point on that
 * sphere, turned so its up axis points at the centre, and scaled to 0.3.
 */
using UnityEngine;

public class GeneratePlanetSc : MonoBehaviour
{
    [SerializeField]
    private GameObject worldObj;
    [SerializeField]
    private int buildingCount;
    [SerializeField]
    private GameObject buildingObj;

    private float worldRadius;
    private float sStep, tStep;
    // Start is called before the first frame update

    void Start()
    {
        worldRadius = worldObj.transform.localScale.x;

        GenerateWorld();
      
    }
    private void GenerateWorld()
    {
        for(int i=0;i<buildingCount;i++)
        {
            Transform curObjT = Instantiate(buildingObj).transform;
            // Random.onUnitSphere gives a unit direction, so with a radius of 50 each building
            // sits 50 units from the origin.
            curObjT.position = Random.onUnitSphere * worldRadius;
            curObjT.up = -curObjT.position.normalized;
            curObjT.localScale = Vector3.one*0.3f;
            
        }
    }
    private void GenerateWorldAsSphere()
    {

        // The outer loop takes 18 steps of 20 and the inner loop 36 steps of 10, giving 648
        // instances. Each one is placed at a spherical-coordinate point scaled by worldRadius and
        // faces the centre at full scale.
        for (sStep=0; sStep<360; sStep+=20)
        {

            for (tStep = 0; tStep<360; tStep+=10)
            {
                Transform curObjT = Instantiate(buildingObj).transform;
                curObjT.position = new Vector3(Mathf.Cos(sStep) * Mathf.Sin(tStep),
                                                Mathf.Sin(sStep) * Mathf.Sin(tStep),
                                                Mathf.Cos(tStep)) * worldRadius;
                curObjT.up = -curObjT.position.normalized;
                curObjT.localScale = Vector3.one;
            }

        }

    }
}
