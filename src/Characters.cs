/// <summary>
/// Numbers the four playable characters 0 to 3, with CHAR_COUNT 4 and NONE -1. It maps each to a
/// localized first and last name through Strings.Get with the matching StringConsts key. Any number
/// outside 0–3, NONE included, gets an empty string.
/// </summary>
public class Characters 
	{
	public const int	NONE	= -1;
    public const int    OBIWAN  = 0;
    public const int    ANAKIN  = 1;
    public const int    ASAJJ   = 2;
    public const int    DOOKU   = 3;
    public const int    CHAR_COUNT   = 4;

    
    
    public static string GetFirstName( int charNum )
        {
        switch ( charNum )
            {
            case OBIWAN: return Strings.Get( StringConsts.OBIWAN_FN );
            case ANAKIN: return Strings.Get( StringConsts.ANAKIN_FN );
            case ASAJJ:  return Strings.Get( StringConsts.ASAJJ_FN );
            case DOOKU:  return Strings.Get( StringConsts.DOOKU_FN );
            }

        return string.Empty;
        }
    

    public static string GetLastName( int charNum )
        {
        switch ( charNum )
            {
            case OBIWAN: return Strings.Get( StringConsts.OBIWAN_LN );
            case ANAKIN: return Strings.Get( StringConsts.ANAKIN_LN );
            case ASAJJ:  return Strings.Get( StringConsts.ASAJJ_LN );
            case DOOKU:  return Strings.Get( StringConsts.DOOKU_LN );
            }

        return string.Empty;
        }
    }
