/*
 * A four-direction text outline whose offset shrinks with the font size that best fit picked.
 * Without a Text component, or with best fit off, it draws a plain outline at effectDistance.
 */
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Effects/Extensions/BestFit Outline")]
    public class BestFitOutline : Shadow
    {
        protected BestFitOutline()
        { }

        public override void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
        {
            if (!IsActive())
                return;

           
            Text t = GetComponent<Text>();
            
            float adjustSize = 1;
            
            if (t && t.resizeTextForBestFit)
            {
                // Ratio of the used size to one below the maximum. For example, a used size of 20
                // with a maximum of 41 gives 0.5, so a distance of (1, -1) becomes (0.5, -0.5).
                adjustSize = (float)t.cachedTextGenerator.fontSizeUsedForBestFit / (t.resizeTextMaxSize-1);
            }
            
            
            int start = 0;
            int end = verts.Count;

            // The four calls use the four sign combinations of the scaled offset. Each sets start
            // to the previous count, so it works on the range that the call before it added.
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * adjustSize, effectDistance.y * adjustSize);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x*adjustSize, -effectDistance.y * adjustSize);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * adjustSize, effectDistance.y * adjustSize);
            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * adjustSize, -effectDistance.y * adjustSize);
        }

        

    }
}
