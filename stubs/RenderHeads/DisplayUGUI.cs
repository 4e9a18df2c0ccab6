// Stand-in for RenderHeads AVPro Video's DisplayUGUI: the uGUI graphic that shows a MediaPlayer's frames; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo
{
    public class DisplayUGUI : MaskableGraphic
    {
        public MediaPlayer _mediaPlayer;
        public Texture _defaultTexture;
        public ScaleMode _scaleMode = ScaleMode.ScaleToFit;

        public MediaPlayer CurrentMediaPlayer
        {
            get { return _mediaPlayer; }
            set { _mediaPlayer = value; }
        }

        public ScaleMode ScaleMode
        {
            get { return _scaleMode; }
            set { _scaleMode = value; }
        }

        // The texture on show: the player's frame once its metadata is known, else the default texture.
        public Texture DefaultTexture
        {
            get
            {
                Texture frame = _mediaPlayer != null ? _mediaPlayer.TextureProducer.GetTexture() : null;
                return frame != null ? frame : _defaultTexture;
            }
        }
    }
}
