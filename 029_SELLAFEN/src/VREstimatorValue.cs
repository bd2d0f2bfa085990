using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN
{
     public class VREstimatorValue<T> : CalcValueBase<T> where T : struct
     {
          /// <summary>
          /// Supplies the running value before and after each input, and the variance formulas
          /// below use it as the window mean.
          /// </summary>
          private AvgstimatorValue<T> avg;
          private int length;
          /// <summary>
          /// Window of raw inputs. During a rolling step it briefly holds length+1 items, with
          /// index 0 being the one that leaves.
          /// </summary>
          private List<T> vrDiffValueList = new List<T>();
          private List<T> vrValueList = new List<T>();
          /// <summary>
          /// sumTotalValue_dyn keeps the latest variance between calls because each rolling step
          /// rebuilds from it. Being dynamic lets the arithmetic run on any struct T at runtime.
          /// </summary>
          private dynamic sumTotalValue_dyn = 0, totalValue_dyn = 0;

          public VREstimatorValue(int Length)
          {
               length = Length;

               avg = new AvgstimatorValue<T>(Length);
          }

          public override void Add(T value)
          {
               var value_T = value;

               // Mean before this input, needed for the mean-shift term of the rolling formula.
               dynamic preValue = avg.LastValue;

               avg.Add(value);
               dynamic afterMa = avg.LastValue;

               vrDiffValueList.Add(value_T);

               // No result is produced until the window first fills.
               if (vrDiffValueList.Count < length) return;

               if (vrDiffValueList.Count == length)
               {
                    // The first full window uses a direct sum of squared deviations. For example,
                    // with length 3, inputs 1, 2, 3 and mean 2, the sum is 1+0+1=2, and dividing
                    // by 2 gives 1.
                    dynamic totalDiffMa_dyn = 0;
                    vrDiffValueList.ForEach(e =>
                    {
                         totalDiffMa_dyn += (afterMa - e) * (afterMa - e);
                    });

                    sumTotalValue_dyn = totalDiffMa_dyn / (length - 1); // 분모 표준편차에 곱하기 길이에 -1한거.

                    LastValue = (T)sumTotalValue_dyn;

                    vrValueList.Add(LastValue);
               }
               else
               {
                    var firstVrDiffValue = vrDiffValueList[0];
                    // Rebuilds the squared-deviation sum from the previous variance, adds length
                    // times the mean shift squared plus the new input's term, and subtracts the
                    // leaving input's term. The leaving item is removed only after this.
                    totalValue_dyn = (length - 1) * sumTotalValue_dyn + length * (afterMa - preValue) * (afterMa - preValue) + (afterMa - value_T) * (afterMa - value_T) - (afterMa - firstVrDiffValue) * (afterMa - firstVrDiffValue);
                    sumTotalValue_dyn = totalValue_dyn / (length - 1);

                    LastValue = (T)sumTotalValue_dyn;

                    vrDiffValueList.RemoveAt(0);
                    vrValueList.Add(LastValue);
               }
          }

          public override List<T> GetValueList()
          {
               return vrValueList;
          }

          public override void Add(List<T> list)
          {
               foreach (T value in list)
               {
                    Add(value);
               }
          }

          public override void Update(T value)
          {
               var value_T = value;
               // Update replaces the most recent input instead of appending one.
               T preValue = avg.LastValue;

               avg.Update(value);

               if (vrDiffValueList.Count < length)
               {
                    vrDiffValueList.RemoveAt(vrDiffValueList.Count - 1);
                    vrDiffValueList.Add(value_T);

               }
               else
               {
                    // Here the replaced input stands in the leaving-term position, and the
                    // previous result is popped so the recomputed one takes its place.
                    T firstVrDiffValue = vrDiffValueList.Last();

                    vrDiffValueList.RemoveAt(vrDiffValueList.Count - 1);
                    vrDiffValueList.Add(value_T);

                    vrValueList.RemoveAt(vrValueList.Count - 1);

                    dynamic afterMa = avg.LastValue;

                    var newFirstVrDiffValue = firstVrDiffValue;

                    dynamic totalValue_dyn = (length - 1) * sumTotalValue_dyn + length * (afterMa - preValue) * (afterMa - preValue) + (afterMa - value_T) * (afterMa - value_T) - (afterMa - newFirstVrDiffValue) * (afterMa - newFirstVrDiffValue);
                    sumTotalValue_dyn = totalValue_dyn / (length - 1);

                    LastValue = (T)sumTotalValue_dyn;

                    vrValueList.Add(LastValue);
               }
          }

          public override void ClearValueList()
          {
               // The window and running variance are kept, so later Add calls continue from them,
               // while the result list restarts with only the last result.
               avg.ClearValueList();
               vrValueList.Clear();
               vrValueList.Add(LastValue);
          }
     }
}
