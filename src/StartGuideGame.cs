/*
 * A guide frame that finishes with only the base class behaviour and plays no effect sequence.
 */
using UnityEngine;

public class StartGuideGame : BaseGameFrame
{


    public override void Finish()
    {
        base.Finish();
    }
}
