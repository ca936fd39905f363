using UnityEngine;

/// <summary>
/// Marker component; HealthBar counts empty hearts by finding this type among its children.
/// </summary>
public class EmptyHealthSprite : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
