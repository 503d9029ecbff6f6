namespace GARRETRA
{
    /// <summary>
    /// One aspect-ratio entry of GARRETRAAspectRatios, filled in the scene; the layout reads none of its values.
    /// </summary>
    [System.Serializable]
    public class CustomAspects
    {
    }
}
