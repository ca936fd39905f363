using UnityEngine;

namespace ZenvaTix.Level
{
	/// <summary>
	/// A parallax renderer for Unity.
	/// </summary>	
	[RequireComponent (typeof(MeshFilter), typeof(MeshRenderer))]
	[AddComponentMenu("Rendering/Parallax Renderer")]
	public sealed class ParallaxRenderer : MonoBehaviour
	{
		/// <summary>
		/// The texture.
		/// </summary>
		public Texture texture;
		
		/// <summary>
		/// The pixel snap.
		/// </summary>
		public bool pixelSnap;

		/// <summary>
		/// The pixels to units.
		/// </summary>
		public float pixelsToUnits = 100;
		
		/// <summary>
		/// The pivot.
		/// </summary>
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		
		/// <summary>
		/// The scale of the texture in pixels.
		/// </summary>
		public Vector2 pixelScale = Vector2.one;
		
		/// <summary>
		/// The offset of the texture in pixels.
		/// </summary>
		public Vector2 pixelOffset = Vector2.zero;
		
		/// <summary>
		/// The tint color of the texture.
		/// </summary>
		public Color color = Color.white;

		/// <summary>
		/// Values from the last rebuild; Update compares the public fields against these and only
		/// redoes mesh and UV work for what changed.
		/// </summary>
		private Vector3 _transformScale;

		private float _pixelsToUnits;

		private Vector2 _pivot;

		private Vector2 _pixelScale;

		private Vector2 _pixelOffset;

		private bool _pixelSnap;
		
		/// <summary>
		/// The mesh filter.
		/// </summary>
		private MeshFilter meshFilter;
		
		/// <summary>
		/// The mesh renderer.
		/// </summary>
		private MeshRenderer meshRenderer;
		
		/// <summary>
		/// The material.
		/// </summary>
		private Material material;
		
		/// <summary>
		/// The mesh.
		/// </summary>
		private Mesh mesh;

		/// <summary>
		/// Whether Start made the material and the mesh, which are then destroyed with this.
		/// </summary>
		private bool ownMaterial;

		private bool ownMesh;
		
		/// <summary>
		/// The quad uvs.
		/// </summary>
		private readonly Vector2[] quadUVs = new Vector2[]
		{
		  Vector2.zero,
		  Vector2.right,
		  Vector2.up,
		  Vector2.one
		};
		
		/// <summary>
		/// The quad tris.
		/// </summary>
		private readonly int[] quadTris = new int[]
		{
		  0,
		  2,
		  1,
		  2,
		  3,
		  1
		};

		/// <summary>
		/// Updates this instance.
		/// </summary>
		public void Update()
		{
			var transformChanged = this._transformScale != transform.localScale;
			var pivotChanged = this._pivot != pivot;
			var pixelsToUnitsChanged = this._pixelsToUnits != pixelsToUnits;
			var textureChanged = material.mainTexture != this.texture;
			var scaleChanged = this._pixelScale != this.pixelScale;
			var offsetChanged = this._pixelOffset != this.pixelOffset;
			
			if (transformChanged || textureChanged || pixelsToUnitsChanged || pivotChanged || scaleChanged || offsetChanged)
			{
				// The offset is wrapped by the scale, e.g. offset 70 with scale 32 becomes 6. A
				// zero scale forces the offset to 0, because float % 0 yields NaN.
				if (this.pixelScale.x == 0)
				{
					this.pixelOffset.x = 0;
				}
				else
				{
					this.pixelOffset.x = this.pixelOffset.x % this.pixelScale.x;
				}
				if (this.pixelScale.y == 0)
				{
					this.pixelOffset.y = 0;
				}
				else
				{
					this.pixelOffset.y = this.pixelOffset.y % this.pixelScale.y;
				}
				
				if (textureChanged)
				{
					this.material.mainTexture = this.texture;
				}

				// Needs a texture and a positive pixelsToUnits, since both feed the divisions that
				// size the quad.
				if (this.texture && pixelsToUnits > 0)
				{
					if (transformChanged || pivotChanged || pixelsToUnitsChanged || textureChanged)
					{
						// Example: a 256 px texture at 100 pixels per unit is 2.56 units; pivot
						// 0.5 puts the quad at -1.28..1.28.
						var textureWorldWidth = this.texture.width / this.pixelsToUnits;
						var textureWorldHeight = this.texture.height / this.pixelsToUnits;

						var pivotPointX = this.pivot.x * textureWorldWidth;
						var pivotPointY = this.pivot.y * textureWorldHeight;

						var left = pivotPointX * -1;
						var bottom = pivotPointY * -1;
						var right = textureWorldWidth - pivotPointX;
						var top = textureWorldHeight - pivotPointY;

						mesh.vertices = new Vector3[]
						{
							new Vector3(left, bottom),
							new Vector3(right, bottom),
							new Vector3(left, top),
							new Vector3(right, top)
						};
						
						mesh.uv = this.quadUVs;
						mesh.triangles = this.quadTris;
						mesh.RecalculateBounds();
						mesh.RecalculateNormals();
					}
					
					// Tiling is localScale / pixelScale, e.g. localScale 4 and pixelScale 2 repeat
					// the texture twice.
					var pixelScaleX = 1 / this.pixelScale.x;
					var pixelScaleY = 1 / this.pixelScale.y;

					if (transformChanged || scaleChanged)
					{
						this.material.mainTextureScale = new Vector2(transform.localScale.x * pixelScaleX, transform.localScale.y * pixelScaleY);
					}

					if (pivotChanged || transformChanged || scaleChanged || offsetChanged)
					{
						// With a pivot above zero, adding 1 - tiling makes the UV at the far edge
						// land on a texture boundary, so the pattern is anchored there instead of
						// at UV zero. The % 1 keeps the offset within one repeat.
						this.material.mainTextureOffset = new Vector2(((this.pivot.x > 0 ? 1 - this.material.mainTextureScale.x + this.pixelOffset.x * pixelScaleX : -this.pixelOffset.x * pixelScaleX) % 1), ((this.pivot.y > 0 ? 1 - this.material.mainTextureScale.y + this.pixelOffset.y * pixelScaleY : -this.pixelOffset.y * pixelScaleY) % 1));
					}
				}

				// Cached even without a texture, so assigning one later still triggers a rebuild
				// through textureChanged.
				this._transformScale = transform.localScale;
				this._pixelsToUnits = pixelsToUnits;
				this._pivot = pivot;
				this._pixelScale = pixelScale;
				this._pixelOffset = pixelOffset;
			}

			// Color and pixel snap change no geometry, so they are checked every frame outside the
			// rebuild block.
			if (this.material.color != color)
			{
				this.material.color = color;
			}
			
			if (this._pixelSnap != pixelSnap)
			{
				// The name must match the shader property.
				this.material.SetFloat("PixelSnap", pixelSnap ? 1 : 0);
				this._pixelSnap = pixelSnap;
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		public void Start()
		{
			if (meshFilter == null)
			{
				this.meshFilter = GetComponent<MeshFilter>();
			}
			
			if (meshRenderer == null)
			{
				this.meshRenderer = GetComponent<MeshRenderer>();
			}

			if (this.material == null)
			{
				// An existing shared material is edited in place, so every renderer using it sees
				// these changes.
				this.material = this.meshRenderer.sharedMaterial;
				if (this.material == null)
				{
					this.material = new Material(Shader.Find("Parallax"));
					this.ownMaterial = true;
					this.meshRenderer.sharedMaterial = this.material;
				}
			}

			if (this.mesh == null)
			{
				this.mesh = this.meshFilter.sharedMesh;
				if (this.mesh == null)
				{
					this.mesh = new Mesh();
					this.mesh.name = "Parallax";
					this.ownMesh = true;
					this.meshFilter.sharedMesh = this.mesh;
				}
			}
			
			// Builds the quad as soon as the mesh and material exist, because Update reads both.
			Update();
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public void OnDestroy()
		{
			// Only what Start created is destroyed: a mesh or material picked up from the filter or
			// renderer may be shared. DestroyImmediate is used in the editor, where Destroy is not
			// allowed outside play mode.
			var mesh = this.ownMesh ? this.mesh : null;
			var material = this.ownMaterial ? this.material : null;
			if (Application.isEditor)
			{
		        if (mesh)
				{
					DestroyImmediate(mesh);
				}
		        if (material)
				{
					DestroyImmediate(material);
				}
			}
			else
			{
		        if (mesh)
				{
					Destroy(mesh);
				}
		        if (material)
				{
					Destroy(material);
				}
			}
		}
	}
}
