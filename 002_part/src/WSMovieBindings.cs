// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class WSMovieBindings
{
    public static void PlayMovie(string movie) { throw new System.NotImplementedException(); }
}
