/// <summary>
/// Filter categories for editor roads, with AllRoads as the default zero value.
/// </summary>
public enum RoadCategories {AllRoads,StraightRoads,LargeBridges,CableBridges,DynamicObjects,SpecialCurves,UpSpirals,DownSpirals,Decorations}
