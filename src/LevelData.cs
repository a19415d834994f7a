using UnityEngine;
using System.Linq;

using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable object that holds map progress, game difficulty, level names and level data
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "LevelData", menuName = "Data/Level")]
public class LevelData : ScriptableObject
{
    /// <summary>
    /// List of all levels
    /// </summary>
    [Header("Levels")]
    public List<AreaData> Areas;

    /// <summary>
    /// Indices into Areas, into that area's Routes, and into that route's Runs. They must stay in
    /// range before any getter is called.
    /// </summary>
    public int SelectedArea;
    public int SelectedRoute;
    public int SelectedRun;

    [SerializeField]
    private SplineData m_tutorialSplineData;

    [SerializeField]
    private PrefabPoolData m_tutorialPrefabPoolData;

    [SerializeField]
    private TerrainData m_tutorialTerrainData;

    /// <summary>
    /// The GUID identifies the dressing used in the tutorial.
    /// </summary>
    [SerializeField]
    private string m_tutorialDressingID = "00345667-f869-43d2-9ce8-0332ce4964f5";

    public string GetTutorialDressingID()
    {
        return this.m_tutorialDressingID;
    }

    public SplineData GetTutorialSplineData()
    {
        return m_tutorialSplineData;
    }
    public PrefabPoolData GetTutorialPrefabPoolData()
    {
        return m_tutorialPrefabPoolData;
    }
    public TerrainData GetTutorialTerrainData()
    {
        return this.m_tutorialTerrainData;
    }

    /// <summary>
    /// Gets the selected run given <see cref="SelectedArea"/>, <see cref="SelectedRoute"/> and <see cref="SelectedRun"/>.
    /// </summary>
    /// <returns>The current selected instance of run given the selected level and run the user has chosen to play.</returns>
    public RunData GetSelectedRun()
    {
        // Throws ArgumentOutOfRangeException if any selected index is out of range.
        return this.Areas[this.SelectedArea].Routes[this.SelectedRoute].Runs[this.SelectedRun];
    }

    /// <summary>
    /// Gets the package value from a given level
    /// </summary>
    /// <returns>The package value.</returns>
    public int GetPackageValue()
    {
        return Areas[SelectedArea].Routes[SelectedRoute].PackageValue;
    }

    public int GetPackageValue(int a_selectedArea, int a_selectedRoute)
    {
        return Areas[a_selectedArea].Routes[a_selectedRoute].PackageValue;
    }

    /// <summary>
    /// Returns the largest stack height of the selected route, or 0 when it lists none, since the
    /// maximum starts at 0.
    /// </summary>
    public int GetStackHeight()
    {
        int height = 0;
        foreach (int num in Areas[this.SelectedArea].Routes[this.SelectedRoute].StackHeights)
        {
            if (height < num)
            {
                height = num;
            }
        }
        return height;
    }

    /// <summary>
    /// Gets the experience value from a given level
    /// </summary>
    /// <returns>The experience value.</returns>
    public int GetExperienceValue()
    {
        return Areas[SelectedArea].Routes[SelectedRoute].ExperienceValue;
    }

    public int GetExperienceValue(int a_selectedArea, int a_selectedRoute)
    {
        return Areas[a_selectedArea].Routes[a_selectedRoute].ExperienceValue;
    }

    public AreaData GetAreaData(int index)
    {
        return this.Areas[index];
    }

    /// <summary>
    /// Returns 0 both for the first area and for an unknown ID, so the two cases can't be told
    /// apart.
    /// </summary>
    public int GetAreaIndex(string areaId)
    {
        for (int i = 0; i < this.Areas.Count; i++)
        {
            if (this.Areas[i].ID == areaId)
            {
                return i;
            }
        }

        return 0;
    }

    public AreaData GetAreaData()
    {
        return this.Areas[this.SelectedArea];
    }

    public RouteData GetRouteData(int areaIndex, int routeIndex)
    {
        return this.Areas[areaIndex].Routes[routeIndex];
    }

    /// <summary>
    /// Returns null for an unknown area ID.
    /// </summary>
    public List<RouteData> GetRoutes(string areaId)
    {
        for (int i = 0; i < this.Areas.Count; i++)
        {
            if (this.Areas[i].ID == areaId)
            {
                return this.Areas[i].Routes;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null if either ID is not found.
    /// </summary>
    public RouteData GetRouteData(string a_areaId, string a_routeId)
    {
        for (int i = 0; i < this.Areas.Count; i++)
        {
            if (this.Areas[i].ID == a_areaId)
            {
                for (int j = 0; j < this.Areas[i].Routes.Count; j++)
                {
                    if (this.Areas[i].Routes[j].ID == a_routeId)
                    {
                        return this.Areas[i].Routes[j];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the selected run values, <see cref="SelectedArea"/>, <see cref="SelectedRoute"/> and <see cref="SelectedRun"/>.
    /// </summary>
    /// <param name="a_selectedArea">A selected area index.</param>
    /// <param name="a_selectedRoute">A selected route.</param>
    /// <param name="a_selectedRun">A selected run.</param>
    public void SetSelectedRun(int a_selectedArea, int a_selectedRoute, int a_selectedRun)
    {
        this.SelectedArea = a_selectedArea;
        this.SelectedRoute = a_selectedRoute;
        this.SelectedRun = a_selectedRun;
    }

    /// <summary>
    /// Unmatched IDs leave the previous index in place. Because the route and run searches use the
    /// updated area, a stale route or run index can then go out of range.
    /// </summary>
    public void SetSelectedRun(string a_selectedAreaId, string a_selectedRouteId, string a_selectedRunId)
    {
        for (int i = 0; i < this.Areas.Count; i++)
        {
            // There is no break, so if IDs repeat the last match wins.
            if (this.Areas[i].ID == a_selectedAreaId)
            {
                this.SelectedArea = i;
            }
        }

        for (int j = 0; j < this.Areas[this.SelectedArea].Routes.Count; j++)
        {
            if (this.Areas[this.SelectedArea].Routes[j].ID == a_selectedRouteId)
            {
                this.SelectedRoute = j;
            }
        }

        for (int k = 0; k < this.Areas[this.SelectedArea].Routes[this.SelectedRoute].Runs.Count; k++)
        {
            if (this.Areas[this.SelectedArea].Routes[this.SelectedRoute].Runs[k].ID == a_selectedRunId)
            {
                this.SelectedRun = k;
            }
        }
    }
}
