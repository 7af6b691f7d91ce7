// SKELETON (generated, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RouteEngine
{
    public static List<RouteEngine.Location> Locations = new List<RouteEngine.Location>();
    public static List<RouteEngine.Connection> Connections = new List<RouteEngine.Connection>();

    public static void OnLevelWasLoaded(int level)
    {
        Locations.Clear();
        Connections.Clear();
    }

    public static void Add(RouteEngine.Location location)
    {
        Locations.Add(location);
    }

    public static void Add(RouteEngine.Connection connection)
    {
        Connections.Add(connection);
    }

    public static RouteEngine.Location FindLocation(string identifier)
    {
        return Locations.Find(l => l.Identifier == identifier);
    }
    public class Connection
    {
        public Connection(RouteEngine.Location a, RouteEngine.Location b, int cost) { throw new System.NotImplementedException(); }
        public RouteEngine.Location A;
        public RouteEngine.Location B;
    }
    public class Location
    {
        public Location(string id, Vector2 position) { throw new System.NotImplementedException(); }
        public string Identifier;
        public Vector2 Position;
        public int GridPosX;
        public int GridPosY;
        public Vector2 GridCoord;
    }
}
