/*
 * Builds preconfigured Mercury particle emitters for the game's effects. Each factory call
 * constructs and returns a new emitter, so callers can change or trigger it without affecting any
 * other. Every method sets the same groups of properties: release colour, opacity, rotation, scale
 * and speed; a modifier collection that changes particles as they age; the emitter shape; and the
 * budget, release quantity and term. The class holds no state, so the methods can be called in any
 * order. Colours are Vector3 values with each channel divided by 255, giving the 0 to 1 range XNA
 * uses for Vector3 colours.
 */
using Microsoft.Xna.Framework;
using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;

namespace Puzzlez
{
    /// <summary>
    /// Creates some default emitters.
    /// </summary>
    public class Emitters
    {
        /// <summary>
        /// Gets a default CircleEmitter, which fires out in a circle
        /// </summary>
        public static CircleEmitter CircleEmitter()
        {
            CircleEmitter circleEmitter = new CircleEmitter();

            // Colour channels are written as a 0-255 value over 255; for example 192.0f / 255.0f
            // gives about 0.753.
            circleEmitter.ReleaseColour = new Vector3(0.0f, 192.0f / 255.0f, 192.0f / 255.0f);
            // Each VariableFloat pairs an Anchor base value with a Variation spread. A Variation
            // of 0 here gives every released particle the same 0.2 opacity.
            circleEmitter.ReleaseOpacity = new VariableFloat
            {
                Anchor = 0.2f,
                Variation = 0.0f
            };
            circleEmitter.ReleaseRotation = new VariableFloat
            {
                Anchor = 0.0f,
                Variation = 0.0f
            };
            // Scale centres on 32 with only a 0.5 spread, so particle sizes barely differ.
            circleEmitter.ReleaseScale = new VariableFloat
            {
                Anchor = 32.0f,
                Variation = 0.5f
            };
            // Speed 10 is the slowest of these factories; the others release at 50 or 100.
            circleEmitter.ReleaseSpeed = new VariableFloat
            {
                Anchor = 10.0f,
                Variation = 1.0f
            };
            // Only an OpacityModifier is attached, so opacity fades from 0.2, matching
            // ReleaseOpacity, down to 0.05. CircleEmitter is the only factory here without a
            // ColorModifier.
            circleEmitter.Modifiers = new ModifierCollection
                                          {
                                              new OpacityModifier
                                                  {
                                                      Initial = 0.2f,
                                                      Ultimate = 0.05f
                                                  }
                                          };
            circleEmitter.Radius = 50.0f;
            // With Ring false, particles start anywhere inside the 50-unit radius rather than only
            // on its edge. Radiate true sends them outward from the centre.
            circleEmitter.Ring = false;
            circleEmitter.Radiate = true;
            // Budget caps the live particles. At 50 per release, the 5000 budget holds 100
            // releases' worth (5000 / 50), and particles free their slots when their 1.2 second
            // term ends.
            circleEmitter.Budget = 5000;
            circleEmitter.ReleaseQuantity = 50;
            circleEmitter.Term = 1.20f;
            circleEmitter.ParticleTextureAssetName = "";

            return circleEmitter;
        }

        /// <summary>
        /// Gets a default RectEmitter, which is a rectangle style emitter
        /// </summary>
        public static RectEmitter RectEmitter()
        {
            RectEmitter rectEmitter = new RectEmitter();

            // A white release colour is set here, but the ColorModifier below blends each particle
            // between its own InitialColour and UltimateColour as it ages.
            rectEmitter.ReleaseColour = new Vector3(1.0f, 1.0f, 1.0f);
            rectEmitter.ReleaseOpacity = new VariableFloat
            {
                Anchor = 0.2f,
                Variation = 0.0f
            };
            rectEmitter.ReleaseRotation = new VariableFloat
            {
                Anchor = 0.0f,
                Variation = 0.0f
            };
            rectEmitter.ReleaseScale = new VariableFloat
            {
                Anchor = 16.0f,
                Variation = 0.5f
            };
            rectEmitter.ReleaseSpeed = new VariableFloat
            {
                Anchor = 50.0f,
                Variation = 1.0f
            };
            // The ColorModifier blends from InitialColour to UltimateColour while the
            // OpacityModifier fades opacity from 0.2 to 0.05.
            rectEmitter.Modifiers = new ModifierCollection
                                        {
                                            new ColorModifier
                                                {
                                                    InitialColour = new Vector3(0.0f, 255.0f / 255.0f, 0.0f),
                                                    UltimateColour = new Vector3(192.0f / 255.0f, 0.0f, 192.0f / 255.0f)
                                                },
                                            new OpacityModifier
                                                {
                                                    Initial = 0.2f,
                                                    Ultimate = 0.05f
                                                }
                                        };
            // Width and Height give a 150 by 50 area. Frame false lets particles start anywhere
            // inside it rather than only on its border.
            rectEmitter.Width = 150;
            rectEmitter.Height = 50;
            rectEmitter.Frame = false;
            rectEmitter.Budget = 5000;
            // 350 particles per release against a 5000 budget allows about 14 releases' worth of
            // live particles (5000 / 350 ≈ 14.3). The 3 second term is the longest of these
            // factories.
            rectEmitter.ReleaseQuantity = 350;
            rectEmitter.Term = 3.0f;
            rectEmitter.ParticleTextureAssetName = "";

            return rectEmitter;
        }

        /// <summary>
        /// Gets a default CircleEmitter, but is bigger and pinkish
        /// </summary>
        public static CircleEmitter StarEmitter()
        {
            // Same shape, scale, radius, Ring, Radiate and term as CircleEmitter. It differs in
            // release colour, a speed of 50 instead of 10, the added ColorModifier, a 25000 budget
            // and 20 particles per release.
            CircleEmitter circleEmitter = new CircleEmitter();

            circleEmitter.ReleaseColour = new Vector3(220.0f / 255.0f, 20.0f / 255.0f, 60.0f / 255.0f);
            circleEmitter.ReleaseOpacity = new VariableFloat
            {
                Anchor = 0.2f,
                Variation = 0.0f
            };
            circleEmitter.ReleaseRotation = new VariableFloat
            {
                Anchor = 0.0f,
                Variation = 0.0f
            };
            circleEmitter.ReleaseScale = new VariableFloat
            {
                Anchor = 32.0f,
                Variation = 0.5f
            };
            circleEmitter.ReleaseSpeed = new VariableFloat
            {
                Anchor = 50.0f,
                Variation = 1.0f
            };
            circleEmitter.Modifiers = new ModifierCollection
                                          {
                                              new ColorModifier
                                                  {
                                                      InitialColour = new Vector3(255.0f / 255.0f, 255.0f / 255.0f, 0.0f),
                                                      UltimateColour = new Vector3(128.0f / 255.0f, 0.0f, 128.0f / 255.0f)
                                                  },
                                              new OpacityModifier
                                                  {
                                                      Initial = 0.2f,
                                                      Ultimate = 0.05f
                                                  }
                                          };
            circleEmitter.Radius = 50.0f;
            circleEmitter.Ring = false;
            circleEmitter.Radiate = true;
            // The 25000 budget at 20 particles per release leaves room for 1250 releases' worth of
            // live particles, against 100 for CircleEmitter.
            circleEmitter.Budget = 25000;
            circleEmitter.ReleaseQuantity = 20;
            circleEmitter.Term = 1.20f;
            circleEmitter.ParticleTextureAssetName = "";

            return circleEmitter;
        }

        /// <summary>
        /// Gets a default TicTacToe RectEmitter, is a frame rather than a rectangle, and a bit tighter
        /// </summary>
        public static RectEmitter TicTacToeEmitter()
        {
            // A square frame emitter with the fastest speed and the widest scale spread. It is the
            // only factory here without an OpacityModifier, so no modifier fades its opacity.
            RectEmitter rectEmitter = new RectEmitter();
            rectEmitter.ReleaseColour = new Vector3(0.0f, 255.0f / 255.0f, 0.0f);
            rectEmitter.ReleaseOpacity = new VariableFloat
            {
                Anchor = 0.2f,
                Variation = 0.0f
            };
            rectEmitter.ReleaseRotation = new VariableFloat
            {
                Anchor = 0.0f,
                Variation = 0.0f
            };
            // A spread of 8 around an Anchor of 12 is far wider than the 0.5 used elsewhere, so
            // particle sizes differ visibly.
            rectEmitter.ReleaseScale = new VariableFloat
            {
                Anchor = 12.0f,
                Variation = 8.0f
            };
            rectEmitter.ReleaseSpeed = new VariableFloat
            {
                Anchor = 100.0f,
                Variation = 1.0f
            };
            rectEmitter.Modifiers = new ModifierCollection
                                        {
                                            new ColorModifier
                                                {
                                                    // Colour blends from pure green at release to pure
                                                    // red as particles age.
                                                    InitialColour = new Vector3(0.0f, 255.0f / 255.0f, 0.0f),
                                                    UltimateColour = new Vector3(255.0f / 255.0f, 0.0f, 0.0f)
                                                }
                                        };
            rectEmitter.Width = 100;
            rectEmitter.Height = 100;
            // Frame true releases particles only along the border of the 100 by 100 square, not
            // across its area.
            rectEmitter.Frame = true;
            rectEmitter.Budget = 5000;
            // 175 per release against a 5000 budget allows about 28 releases' worth of live
            // particles (5000 / 175 ≈ 28.6).
            rectEmitter.ReleaseQuantity = 175;
            rectEmitter.Term = 1.50f;
            rectEmitter.ParticleTextureAssetName = "";

            return rectEmitter;
        }

        /// <summary>
        /// Gets a default RectEmitter, but is frame shape rather than filled in, is bigger, and pinkish
        /// </summary>
        public static RectEmitter TileEmitter()
        {
            // Shares StarEmitter's release colour, scale, speed and both modifier ranges, but
            // emits from a rectangular frame instead of a circle.
            RectEmitter rectEmitter = new RectEmitter();
            rectEmitter.ReleaseColour = new Vector3(220.0f / 255.0f, 20.0f / 255.0f, 60.0f / 255.0f);
            rectEmitter.ReleaseOpacity = new VariableFloat
            {
                Anchor = 0.2f,
                Variation = 0.0f
            };
            rectEmitter.ReleaseRotation = new VariableFloat
            {
                Anchor = 0.0f,
                Variation = 0.0f
            };
            rectEmitter.ReleaseScale = new VariableFloat
            {
                Anchor = 32.0f,
                Variation = 0.5f
            };
            rectEmitter.ReleaseSpeed = new VariableFloat
            {
                Anchor = 50.0f,
                Variation = 1.0f
            };
            rectEmitter.Modifiers = new ModifierCollection
                                        {
                                            new ColorModifier
                                                {
                                                    InitialColour = new Vector3(255.0f / 255.0f, 255.0f / 255.0f, 0.0f),
                                                    UltimateColour = new Vector3(128.0f / 255.0f, 0.0f, 128.0f / 255.0f)
                                                },
                                            new OpacityModifier
                                                {
                                                    Initial = 0.2f,
                                                    Ultimate = 0.05f
                                                }
                                        };
            // A 48 by 48 square, the smallest shape here. Frame true starts particles on its
            // border.
            rectEmitter.Width = 48;
            rectEmitter.Height = 48;
            rectEmitter.Frame = true;
            rectEmitter.Budget = 5000;
            // 60 per release against a 5000 budget allows about 83 releases' worth of live
            // particles (5000 / 60 ≈ 83.3). The 1 second term is the shortest of these factories.
            rectEmitter.ReleaseQuantity = 60;
            rectEmitter.Term = 1.00f;
            rectEmitter.ParticleTextureAssetName = "";

            return rectEmitter;
        }
    }
}
