using System.Collections.Generic;

namespace SolbeDex.Algorithms.Helper
{
    /// <summary>
    /// undirected graph by adjacency list representation
    /// </summary>
    public class Graph
    {

        /// <summary>
        /// Vertex indices passed to addEdge must lie in 0 to Vertices minus 1, otherwise the array
        /// access throws.
        /// </summary>
        private int Vertices;
        private List<int>[] adjacency;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="vertices">Number of vertices (in OI-Graph Site Boundaries) </param>
        public Graph(int vertices)
        {
            Vertices = vertices;
            adjacency = new List<int>[vertices];
            for (int i = 0; i < vertices; i++)
            {
                adjacency[i] = new List<int>();
            }
        }

        /// <summary>
        /// Function to add an edge into the graph
        /// </summary>
        /// <param name="v">First vertex</param>
        /// <param name="w">Second vertex</param>
        public void addEdge(int v, int w)
        {
            // adding the edge by adjacency list representation of both vertices
            adjacency[v].Add(w);
            // Both directions are stored, so each edge adds one to the degree of each endpoint. A
            // self-loop v equal to w adds two entries to one list, which counts as degree two.
            adjacency[w].Add(v);
        }

        /// <summary>
        /// This is a recursive depth-first search, so a very long path of vertices can exhaust the
        /// call stack.
        /// </summary>
        void DFSUtil(int v, bool[] visited)
        {
            // tag the visited vertex
            visited[v] = true;

            // recursion for all the vertex adjacent to this vertex
            foreach (int n in adjacency[v])
            {
                if (!visited[n])
                {
                    DFSUtil(n, visited);
                }
            }
        }

        bool isConnected()
        {
            // mark all the vertices as not visited (initialisation)
            bool[] visited = new bool[Vertices];
            int i = 0;
            for (; i <  Vertices; i++)
            {
                visited[i] = false;
            }

            // find a vertex with non-zero degree (in OI a graph can contain vertices without edges for example boundary with point bound otherwise Euler walk is not realised)
            for (i = 0; i < Vertices; i++)
            {
                // The search starts from the first vertex that has an edge, so isolated vertices
                // never make the graph count as disconnected.
                if (adjacency[i].Count != 0)
                {
                    break;
                }
            }

            // if there are no edges Euler walk does not make sense (in our case irrelevant because OI-Geometry is in boundaries)
            if (i == Vertices)
            {
                // A graph with no edges at all, including zero vertices, is reported as connected,
                // and isEulerian then returns 2 for it.
                return true; 
            }
                
            // start the DFS (depth-first search) from a vertex with non-zero degree
            DFSUtil(i, visited);

            // check unvisited (remaining) vertices
            for (i = 0; i < Vertices; i++)
            {
                // Only vertices that have edges must be reached; unvisited isolated vertices are
                // ignored.
                if (visited[i] == false && adjacency[i].Count > 0)
                {
                    // if non-zero degree vertex is not visited then graph is not connected
                    return false; 
                }
            }
                       
            // Graph is connected
            return true;
        }

        /// <summary>
        /// Function to check if a graph is eulerian, semi-eulerian or not eulerian
        /// </summary>
        /// <returns>0 if graph is not eulerian, 1 if graph contains an euler path, 2 if graph contains an euler walk</returns>
        public int isEulerian() 
        {
            // if graph is not connected it cannot be eulerian
            if (!isConnected())
            {
                return 0;
            }
            
            // count vertices with odd degree
            int odd = 0;
            for (int x = 0; x < Vertices; x++)
            {
                // vertex has odd degree
                if (adjacency[x].Count % 2 != 0) 
                {
                    // The degree is the length of the adjacency list, so parallel edges are
                    // counted once for each time they were added.
                    odd++;
                }
            }
                      
            // if there are more than two odd (uneven) degree vertices, graph is not eulerian
            if (odd > 2) 
            {
                // Because every edge adds two to the total degree, the odd count is always even,
                // so the only outcomes here are 0, 2 or more than 2.
                return 0;
            }

            // if 2 odd (uneven) degree vertices then it contains euler path, otherwise there are no odd (uneven) degree vertices to contains to euler walk 
            return (odd == 2) ? 1 : 2; 
        }

    }
}
