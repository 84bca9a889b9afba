/*
 * At start, picks this object's body material and roof material by its vertical scale, copying
 * them from fixed scene objects under /Staff, and caches four child point lights. While a collider
 * tagged CloseContact stays inside the trigger, the lights are switched on and Update pulses their
 * intensity in step. On exit the lights are switched off and the pulsing stops.
 */
using UnityEngine;

public class CloseContact : MonoBehaviour
{
    private bool onOff;
    private Light light1, light2, light3, light4;
    private GameObject lightG1, lightG2, lightG3, lightG4;

    private Renderer rend;
    private Renderer rendRoof;
    private Transform tr;
    private GameObject matObject;
    private GameObject roof;
    private int numberRoof;

    public float duration = 1.0f;

    // Use this for initialization
    void Start()
    {
        tr= GetComponent<Transform>();
        rend = GetComponent<Renderer>();
        
        // The four scale bands do not overlap: up to 5.7, above 5.7 up to 6.2, above 6.2 up to
        // 6.7, and above 6.7. For example, a y scale of 6.0 matches only the second band, which
        // gives numberRoof 3.
        if (tr.localScale.y <= 5.7)
        {   
            matObject = GameObject.Find("/Staff/CubeMat5-5.5");
            rend.material = matObject.GetComponent<Renderer>().material;
            numberRoof = 4;
        }

        if (tr.localScale.y <= 6.2)
        {
            if (tr.localScale.y > 5.7)
            {   
                matObject = GameObject.Find("/Staff/CubeMat5.5-6");
                rend.material = matObject.GetComponent<Renderer>().material;
                numberRoof = 3;
            }    
        }
      
        if (tr.localScale.y <= 6.7)
        {
            if (tr.localScale.y > 6.2)
            {     
                matObject = GameObject.Find("/Staff/CubeMat6-6.5");
                rend.material = matObject.GetComponent<Renderer>().material;  
                numberRoof = 2;
            }
        }
        
        if (tr.localScale.y > 6.7)
        {     
            matObject = GameObject.Find("/Staff/CubeMat6.5-7");
            rend.material = matObject.GetComponent<Renderer>().material;  
            numberRoof = 1;
        }
        
        // Requires a child named Plane. Its renderer gets the roof material that matches
        // numberRoof, so the tallest objects get roof 1 and the shortest get roof 4.
        roof = transform.Find("Plane").gameObject;   
        rendRoof = roof.GetComponent<Renderer>();
        
        if (numberRoof == 1)
        {
            GameObject roofMat = GameObject.Find("/Staff/CubeMatRoof1");
            rendRoof.material = roofMat.GetComponent<Renderer>().material;  
        }
        if (numberRoof == 2)
        {
            GameObject roofMat = GameObject.Find("/Staff/CubeMatRoof2");
            rendRoof.material = roofMat.GetComponent<Renderer>().material;  
        }
        if (numberRoof == 3)
        {
            GameObject roofMat = GameObject.Find("/Staff/CubeMatRoof3");
            rendRoof.material = roofMat.GetComponent<Renderer>().material;  
        }
        if (numberRoof == 4)
        {
            GameObject roofMat = GameObject.Find("/Staff/CubeMatRoof4");
            rendRoof.material = roofMat.GetComponent<Renderer>().material;
        }

        onOff = false;

        // Requires children with these exact names, because the lights are enabled and disabled
        // through these objects later.
        lightG1 = transform.Find("PointLight1").gameObject;
        lightG2 = transform.Find("PointLight2").gameObject;
        lightG3 = transform.Find("PointLight3").gameObject;
        lightG4 = transform.Find("PointLight4").gameObject;

        light1 = lightG1.GetComponent<Light>();
        light2 = lightG2.GetComponent<Light>();
        light3 = lightG3.GetComponent<Light>();
        light4 = lightG4.GetComponent<Light>();

    }
    // Update is called once per frame
    void Update()
    {
       if (onOff)
        {   
            // харктерное время для одного цикла переключения цвета
            float t = (Time.time / duration) * 2f * Mathf.PI;
            // The value swings between -0.2 and 0.6. For example, at Time.time = duration / 2, t
            // is π and cos is -1, which gives -0.2; at whole multiples of duration it gives 0.6.
            float scale = Mathf.Cos(t) * 0.4f + 0.2f;

            light1.intensity = scale;
            light2.intensity = scale;
            light3.intensity = scale;
            light4.intensity = scale;
        }
    }
    /// <summary>
    /// Runs on every physics step while the tagged collider overlaps, so the lights are re-enabled
    /// each step and the pulsing flag stays set.
    /// </summary>
    void OnTriggerStay(Collider other)
    {   
        if (other.tag == "CloseContact")
        {
            lightG1.SetActive(true);
            lightG2.SetActive(true);
            lightG3.SetActive(true);
            lightG4.SetActive(true);

            onOff = true;
        }
    }
    /// <summary>
    /// onOff is cleared before the lights are hidden, so Update stops writing intensity, and the
    /// lights keep their last intensity while disabled.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "CloseContact")
        {
            onOff = false;

            lightG1.SetActive(false);
            lightG2.SetActive(false);
            lightG3.SetActive(false);
            lightG4.SetActive(false);
        }
    }
}
