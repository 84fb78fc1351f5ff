/*
 * Extends Spacing so that each Update hands the current left, right, top and bottom values to a
 * SpacingObserver callback.
 */
namespace Drareno.Drawing 
{
    public class SpacingSubject: Spacing 
    {
        SpacingObserver _del;
    
        //------------------------------------------------------------------
        public SpacingSubject(SpacingObserver del) 
        {
            _del = del;
        }
    
        //------------------------------------------------------------------
        public SpacingSubject(SpacingObserver del, float l, float r, float t, float b) : base(l, r, t, b) 
        {
            // The base constructor has already applied the initial sides while _del was still
            // null, so the callback is not told about them.
            _del = del;
        }
    
        //------------------------------------------------------------------
        protected override void Update() 
        {
            if (_del!=null) {
                _del(Left, Right, Top, Bottom);
            }
        }
    }
}
