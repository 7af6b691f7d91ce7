using UnityEngine;

public static class WSMovieBindings
{
    /// <summary>
    /// Native on iOS only; the Android build plays no movie.
    /// </summary>
    public static void PlayMovie(string movie)
    {
    }
}
