/**
 * Define tipos de sonido.
 **/
public enum SndType
{
	SND_FX,
	SND_MUSIC
};
