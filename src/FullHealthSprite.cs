using UnityEngine;

/// <summary>
/// Marker component; HealthBar counts full hearts by finding this type among its children.
/// </summary>
public class FullHealthSprite : MonoBehaviour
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
