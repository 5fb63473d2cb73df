/*
 * Searches a map of nodes for the cheapest path from Start to End that passes only through nodes
 * whose owner equals Type. Search state (Visited, NearestToStart, MinCostToStart) is written on
 * the Node objects themselves. ShallowCopy shares the same Node list, so these flags persist on
 * the map's nodes between searches. resetFinding clears Visited and NearestToStart and is needed
 * before a new search on the same nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Map
{
    public List<Node> Nodes = new List<Node>();
    public Map() { }

    /// <summary>
    /// MemberwiseClone copies the Nodes reference, not the list or the nodes.
    /// </summary>
    public Map ShallowCopy()
    {
        return (Map)this.MemberwiseClone();
    }
}

public class Edge
{
    public Node ConnectedNode;
    public int Cost = 1; // Make this whatever default you want
    public Edge() { }

    public override string ToString()
    {
        return "-> " + ConnectedNode.ToString();
    }
}

public class Node
{
    public string name;
    public int id;
    public int numberPlayer;
    public int typeBuild;
    public int[] listIDNode;
    public int owner;
    public long timecoundownAtk;
    public long timecountdownDef;
    public UnityEngine.Vector3 mPos;
    public Node NearestToStart;
    /// <summary>
    /// Heuristic term. GetShortestPathAstart sets it to 1 everywhere, so ordering follows cost
    /// alone.
    /// </summary>
    public int StraightLineDistanceToEnd = 0;
    /// <summary>
    /// Null until the node is reached by a search.
    /// </summary>
    public int? MinCostToStart = null;
    public bool Visited = false;
    public int indexAttack;

    public List<Edge> Connections = new List<Edge>();

    public Node(int id, string name, int type)
    {
        this.id = id;
        this.name = name;
        this.typeBuild = type;
    }
}

public class PathFinding
{
    public Map mMap;
    public Node Start;
    public Node End;
    public int NodeVisits = 0;
    public int Type = 0;

    public PathFinding(Map map, Node start, Node end, int type)
    {
        mMap = map.ShallowCopy();
        End = end;
        Start = start;
        Type = type;
    }

    /// <summary>
    /// Walks NearestToStart links back from node until it reaches Start, whose link stays null.
    /// </summary>
    private void BuildShortestPath(List<Node> list, Node node)
    {
        if (node.NearestToStart == null)
            return;
        list.Add(node.NearestToStart);
        BuildShortestPath(list, node.NearestToStart);
    }

    public void resetFinding()
    {
        for (int i = 0; i < mMap.Nodes.Count; i++)
        {
            mMap.Nodes[i].Visited = false;
            mMap.Nodes[i].NearestToStart = null;
        }
    }

    public List<Node> GetShortestPathAstart()
    {
        // A constant heuristic of 1 adds the same amount to every node, leaving the order set by
        // MinCostToStart.
        foreach (Node n in mMap.Nodes)
        {
            n.StraightLineDistanceToEnd = 1;
        }
        AstarSearch();
        List<Node> list = new List<Node>();
        list.Add(End);
        BuildShortestPath(list, End);
        // Example: A-B-C with edge cost 1, Start A, End C, all owned by Type: the list is [C, B,
        // A], reversed to [A, B, C].
        list.Reverse();
        if (End.owner != Type || End.NearestToStart == null)
        {
            // An unreached End keeps a null link, so the list holds only End and becomes empty.
            list.Remove(End);
        }
        return list;
    }

    private void AstarSearch()
    {
        if (Start != null)
        {

            NodeVisits = 0;
            Start.MinCostToStart = 0;
            List<Node> prioQueue = new List<Node>();
            prioQueue.Add(Start);

            do
            {
                // The queue is re-sorted on every pass and the cheapest node is taken.
                prioQueue = prioQueue.OrderBy(x => (x.MinCostToStart + x.StraightLineDistanceToEnd)).ToList();
                Node node = prioQueue.First();
                prioQueue.Remove(node);

                NodeVisits++;

                foreach (Edge cnn in node.Connections.OrderBy(x => x.Cost))
                {
                    Node childNode = cnn.ConnectedNode;
                    if (childNode.Visited)
                        continue;

                    // A neighbour is queued only when owned by Type and either not yet reached or
                    // now reachable more cheaply. An improved node can sit in the queue more than
                    // once.
                    if (childNode.owner == Type && (childNode.NearestToStart == null || node.MinCostToStart + cnn.Cost < childNode.MinCostToStart))
                    {
                        childNode.MinCostToStart = (node.MinCostToStart + cnn.Cost);
                        childNode.NearestToStart = node;
                        prioQueue.Add(childNode);
                    }
                }
                // Marked after its edges are scanned, so later neighbours never reopen it.
                node.Visited = true;

                // Stops as soon as End is taken from the queue, which is when its cost is final.
                if (node == End)
                    return;

            } while (prioQueue.Any());
        }
    }
}
