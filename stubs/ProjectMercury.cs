/*
 * Stand-in for the ProjectMercury 3.0 particle library, which is not served for this platform.
 * It holds only the members Puzzlez calls: emitters keep their settings, and nothing is drawn.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ProjectMercury
{
    public struct VariableFloat
    {
        public float Anchor;
        public float Variation;
    }
}

namespace ProjectMercury.Modifiers
{
    public abstract class Modifier
    {
    }

    public class ModifierCollection : List<Modifier>
    {
    }

    public class OpacityModifier : Modifier
    {
        public float Initial;
        public float Ultimate;
    }

    public class ColorModifier : Modifier
    {
        public Vector3 InitialColour;
        public Vector3 UltimateColour;
    }
}

namespace ProjectMercury.Emitters
{
    using ProjectMercury.Modifiers;

    public class Emitter
    {
        public int Budget;
        public float Term;
        public int ReleaseQuantity;
        public VariableFloat ReleaseSpeed;
        public VariableFloat ReleaseOpacity;
        public VariableFloat ReleaseScale;
        public VariableFloat ReleaseRotation;
        public Vector3 ReleaseColour;
        public ModifierCollection Modifiers = new ModifierCollection();
        public string ParticleTextureAssetName;
        public Texture2D ParticleTexture;

        public void Initialize()
        {
        }

        public void LoadContent(ContentManager content)
        {
        }

        /// <summary>
        /// This stub leaves Update empty, unlike ProjectMercury, where it ages and moves the live
        /// particles. Trigger and RenderEmitter are empty too, so no particle is ever released or
        /// drawn.
        /// </summary>
        public void Update(float totalSeconds, float elapsedSeconds)
        {
        }

        public void Trigger(Vector2 position)
        {
        }
    }

    public class CircleEmitter : Emitter
    {
        public float Radius;
        public bool Ring;
        public bool Radiate;
    }

    public class RectEmitter : Emitter
    {
        public float Width;
        public float Height;
        public bool Frame;
    }
}

namespace ProjectMercury.Renderers
{
    using ProjectMercury.Emitters;

    public class PointSpriteRenderer
    {
        public IGraphicsDeviceService GraphicsDeviceService;
        public BlendState BlendMode;

        public void LoadContent(ContentManager content)
        {
        }

        public void RenderEmitter(Emitter emitter)
        {
        }
    }
}
