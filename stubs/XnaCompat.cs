// XNA 3.1 members that XNA 4.0 (and so MonoGame) dropped, handed on to MonoGame.
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SaveStateMode { None, SaveState }

    public static class SpriteBatchCompat
    {
        /// <summary>
        /// XNA 3.1's AlphaBlend is SourceAlpha / InverseSourceAlpha (non-premultiplied). Every
        /// sprite here has depth 0 and relies on call order, so BackToFront is drawn as Deferred.
        /// </summary>
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
            BlendState blend = BlendState.Opaque;
            if (blendMode == SpriteBlendMode.AlphaBlend) blend = BlendState.NonPremultiplied;
            if (blendMode == SpriteBlendMode.Additive) blend = BlendState.Additive;
            if (sortMode == SpriteSortMode.BackToFront) sortMode = SpriteSortMode.Deferred;
            spriteBatch.Begin(sortMode, blend, null, null, null, null, transformMatrix);
        }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class SoundEffectCompat
    {
        public static bool Play(this SoundEffect effect, float volume)
        {
            return effect.Play(volume, 0f, 0f);
        }

        public static SoundEffectInstance Play(this SoundEffect effect, float volume, float pitch, float pan, bool loop)
        {
            SoundEffectInstance instance = effect.CreateInstance();
            instance.Volume = volume;
            instance.Pitch = pitch;
            instance.Pan = pan;
            instance.IsLooped = loop;
            instance.Play();
            return instance;
        }
    }
}
