// Stand-ins for the XNA 3.1 members that MonoGame dropped (SpriteBlendMode, SaveStateMode and the
// three-argument SpriteBatch.Begin) and for the console's Thread.SetProcessorAffinity.
using System.Threading;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { AlphaBlend }

    public enum SaveStateMode { SaveState }

    public static class Xna31SpriteBatchExtensions
    {
        /// <summary>Hands on to MonoGame's Begin with XNA 3.1's alpha blending (non-premultiplied).</summary>
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            spriteBatch.Begin(sortMode, BlendState.NonPremultiplied);
        }
    }
}

namespace System.Threading
{
    public static class ProcessorAffinityExtensions
    {
        /// <summary>The console's hardware threads do not exist here, so this does nothing.</summary>
        public static void SetProcessorAffinity(this Thread thread, int[] processors)
        {
        }
    }
}
