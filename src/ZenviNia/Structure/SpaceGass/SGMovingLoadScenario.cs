/*
 * Holds a moving-load scenario: an ID and name, the first load case number (101 unless set), the
 * time interval kept in the inherited mTimeIntevalSeconds field, and a list of combine entries.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass
{
   /// <summary>
   /// Defines the lane and moving load position and the respective calculation intervals in time.
   /// </summary>
   public class SGMovingLoadScenario : MovingLoadBridge
   {
      public int StartingLoadCase = 101;
      public List<SGMovingLoadScenarioCombine> LoadCaseCombines;
      public SGMovingLoadScenario() : base() { }
      public SGMovingLoadScenario(int id, string name, int startingLoadCase, double timeIntervalSeconds, List<SGMovingLoadScenarioCombine> loadCaseCombines) : base(id, name)
      {
         StartingLoadCase = startingLoadCase; mTimeIntevalSeconds = timeIntervalSeconds; LoadCaseCombines = loadCaseCombines;
      }
      /// <summary>
      /// Writes ID, name, starting case and interval as tab-separated columns; LoadCaseCombines is
      /// left out.
      /// </summary>
      public override string ToString()
      {
         return ID.ToString() + "\t" + Name + "\t" + StartingLoadCase.ToString() + "\t" + mTimeIntevalSeconds.ToString(valleBex.niDOT);
      }
   }
}
