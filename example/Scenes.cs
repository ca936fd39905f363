/*
 * Holds the scene registry and the small builders that every scene uses. Register maps each scene
 * name to a method that builds its objects. Make, Prefab, Box, Look, Sound and Ui each create one
 * object or component with a few fields set, and the level builders combine them. The layer
 * numbers are shared by the collision matrix, the object layers and the bit masks derived from
 * them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds in code the scenes that the scripts load by name, with their fields set as the
    /// editor would set them. Art and sounds are named blank placeholders.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// User layers in Unity begin at 8.
        /// </summary>
        public const int PlayerLayer = 8;
        public const int GroundLayer = 9;
        public const int EnemyLayer = 10;
        public const int BulletLayer = 11;
        public const int EnemyBulletLayer = 12;
        public const int SecretLayer = 13;
        public const int SecretAreaLayer = 14;

        public static void Register()
        {
            // These names are the ones scenes are loaded by.
            SceneManager.Register("Main Menu", MainMenu);
            SceneManager.Register("Main Scene", MainScene);
            SceneManager.Register("Toolkit", Toolkit);
        }

        static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = null, int layer = 0)
        {
            var go = new GameObject(name) { layer = layer };
            if (tag != null)
            {
                go.tag = tag;
            }
            if (parent != null)
            {
                // Passing false keeps the local values. Because the position is set after
                // parenting, x and y are always relative to the parent.
                go.transform.SetParent(parent, false);
            }
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static GameObject Prefab(string name, string tag = null, int layer = 0)
        {
            // Unlike Make, the object comes from Engine.CreatePrefab and no position is set.
            var go = Engine.CreatePrefab(name);
            go.layer = layer;
            if (tag != null)
            {
                go.tag = tag;
            }
            return go;
        }

        static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetX = 0, float offsetY = 0)
        {
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            // The offset moves the box relative to its object, e.g. a door button's box is raised
            // by half its height.
            box.offset = new Vector2(offsetX, offsetY);
            box.isTrigger = trigger;
            return box;
        }

        static SpriteRenderer Look(GameObject go, string sprite)
        {
            var renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = new Sprite(sprite);
            return renderer;
        }

        static AudioClip Sound(string name)
        {
            return new AudioClip(name);
        }

        static AudioClip[] Sounds(string name)
        {
            // Two clips per name, suffixed 1 and 2, e.g. "gakkoShoot1" and "gakkoShoot2".
            return new[] { Sound(name + "1"), Sound(name + "2") };
        }

        static T Ui<T>(string name, Transform parent, string text = null) where T : Graphic
        {
            var graphic = Make(name, 0, 0, parent).AddComponent<T>();
            // The text is applied only to a Text, so Image calls ignore it.
            if (graphic is Text label && text != null)
            {
                label.text = text;
            }
            return graphic;
        }

        static void MainMenu()
        {
            var vfs = Make("VFS Screen");
            vfs.AddComponent<CanvasGroup>();
            var logo = vfs.AddComponent<VFSLogo>();
            logo.screenTimerMaxValue = 1;
            logo.alphaAmount = 0.05f;
            Make("CompanyLogo").AddComponent<CanvasGroup>();
            Make("BlackScreen").AddComponent<Image>().color = new Color(0, 0, 0, 1);
            var menu = Make("Menu").AddComponent<MainMenu>();
            menu.menuSounds = menu.gameObject.AddComponent<AudioSource>();
            menu.cyberneticLizard = Sound("cyberneticLizard");
            menu.startSound = Sound("startSound");
            menu.bioroid = Sound("bioroid");
        }
    }
}
