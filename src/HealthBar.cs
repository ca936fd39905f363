/*
 * Each frame, copies the player's current and maximum health and rebuilds a row of heart icons. It
 * keeps as many full hearts as health and as many empty hearts as the gap up to the maximum.
 * Missing hearts are made from the prefabs and extra ones are destroyed. The two end caps are then
 * moved back to the ends of the sibling order.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public int maxHealth;
    public int health;
    public Image top;
    public Image bottom;
    public Image fullPrefab;
    public Image emptyPrefab;
    public GameObject player;
    public Player baseUnitScript;

    void Start()
    {
        player = GameObject.Find("Main Lizard");
        baseUnitScript = player.GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateHealth();
    }

    public void UpdateHealth()
    {
        maxHealth = baseUnitScript.maxPlayerHealth;
        health = baseUnitScript.playerHealth;
        // ensure initial value are correct
        maxHealth = Mathf.Max(0, maxHealth);
        // After the clamp, 7 health with a maximum of 5 gives 5 full and 0 empty hearts, and a
        // negative maximum becomes 0.
        health = Mathf.Clamp(health, 0, maxHealth);

        // Adjust number of full hearts
        var fullHearts = GetComponentsInChildren<FullHealthSprite>();
        // Hearts are counted through their marker component. With 2 existing and health 4, two new
        // full hearts are added.
        for (var i = fullHearts.Length; i < health; ++i)
        {
            var heart = Instantiate(fullPrefab);
            heart.transform.SetParent(transform, false);
            heart.gameObject.SetActive(true);
        }
        // Extras are removed from the end of the found array. With 4 existing and health 1,
        // indices 3, 2 and 1 are destroyed.
        for (var i = fullHearts.Length; i > health; --i)
        {
            Destroy(fullHearts[i - 1].gameObject);
        }

        // Adjust number of empty hearts
        var emptyHearts = GetComponentsInChildren<EmptyHealthSprite>();
        for (var i = emptyHearts.Length; i < maxHealth - health; ++i)
        {
            var heart = Instantiate(emptyPrefab);
            heart.transform.SetParent(transform, false);
            heart.rectTransform.SetAsFirstSibling(); // Need to reposition in list since we added a new heart
            heart.gameObject.SetActive(true);
        }
        for (var i = emptyHearts.Length; i > maxHealth - health; --i)
        {
            Destroy(emptyHearts[i - 1].gameObject);
        }

        // reposition
        top.rectTransform.SetAsFirstSibling();
        // This runs after the hearts are added, because added hearts take the last or first
        // sibling slot and would push the caps inward.
        bottom.rectTransform.SetAsLastSibling();
    }
}
