/*
 * Declares GeometryViewer, a singleton component with no behaviour of its own.
 */
namespace PMod.Simulation
{
  public class GeometryViewer : SingletonMonoBehaviour<GeometryViewer>
  {
  }
}
