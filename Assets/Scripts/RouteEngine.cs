using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's road network: the waypoints (Locations, screen positions on grid cells) and the
/// roads between them (Connections, each with a cost), as LevelElementFactory adds them from the
/// level data. Characters walk the cheapest chain of connections between two locations.
/// </summary>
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

    /// <summary>
    /// The cheapest path from one location to another (Dijkstra over the connection costs), both
    /// ends included; null when no road joins them. A location where an obstacle stands (a rock, a
    /// crocodile, a nomad, a bridge not built yet) may end a path, but no road leads through it.
    /// </summary>
    public static List<RouteEngine.Location> FindPath(RouteEngine.Location from, RouteEngine.Location to)
    {
        List<RouteEngine.Location> blocked = BuildingManager.Instance().GetBuildings()
            .FindAll(building => building.GetBuildingInfo().IsObstacle).ConvertAll(building => building.GetLocation());
        Dictionary<RouteEngine.Location, int> cost = new Dictionary<RouteEngine.Location, int>();
        Dictionary<RouteEngine.Location, RouteEngine.Location> previous = new Dictionary<RouteEngine.Location, RouteEngine.Location>();
        List<RouteEngine.Location> open = new List<RouteEngine.Location>();
        cost[from] = 0;
        open.Add(from);
        while (open.Count > 0)
        {
            RouteEngine.Location current = open[0];
            foreach (RouteEngine.Location location in open)
            {
                if (cost[location] < cost[current])
                {
                    current = location;
                }
            }
            open.Remove(current);
            if (current == to)
            {
                List<RouteEngine.Location> path = new List<RouteEngine.Location>();
                for (RouteEngine.Location step = to; step != from; step = previous[step])
                {
                    path.Insert(0, step);
                }
                path.Insert(0, from);
                return path;
            }
            if (current != from && blocked.Contains(current))
            {
                continue;
            }
            foreach (RouteEngine.Connection connection in Connections)
            {
                RouteEngine.Location next = connection.A == current ? connection.B : connection.B == current ? connection.A : null;
                if (next != null && (!cost.ContainsKey(next) || cost[current] + connection.Cost < cost[next]))
                {
                    cost[next] = cost[current] + connection.Cost;
                    previous[next] = current;
                    open.Add(next);
                }
            }
        }
        return null;
    }

    public class Connection
    {
        public RouteEngine.Location A;
        public RouteEngine.Location B;
        public int Cost;

        public Connection(RouteEngine.Location a, RouteEngine.Location b, int cost)
        {
            A = a;
            B = b;
            Cost = cost;
        }
    }

    public class Location
    {
        public string Identifier;
        public Vector2 Position;
        public int GridPosX;
        public int GridPosY;
        public Vector2 GridCoord;

        /// <summary>
        /// The grid cell is the one whose screen centre (Grid.GetScreenCenterPosition) is nearest
        /// the position: the grid maps cells to the screen linearly, so three cells give the map
        /// and its inverse.
        /// </summary>
        public Location(string id, Vector2 position)
        {
            Identifier = id;
            Position = position;
            Grid grid = Grid.Instance();
            Vector2 origin = grid.GetScreenCenterPosition(0, 0);
            Vector2 u = grid.GetScreenCenterPosition(1, 0) - origin;
            Vector2 v = grid.GetScreenCenterPosition(0, 1) - origin;
            Vector2 d = position - origin;
            float determinant = u.x * v.y - u.y * v.x;
            GridPosX = Mathf.RoundToInt((d.x * v.y - d.y * v.x) / determinant);
            GridPosY = Mathf.RoundToInt((u.x * d.y - u.y * d.x) / determinant);
            GridCoord = new Vector2(GridPosX, GridPosY);
        }
    }
}
