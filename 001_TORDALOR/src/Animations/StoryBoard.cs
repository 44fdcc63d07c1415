using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORDALOR.Animations
{
    /// <summary>
    /// Runs its animations one after the other.
    /// </summary>
    public class StoryBoard : AnimationBase
    {
        public List<AnimationBase> Animations { get; } = new List<AnimationBase>();

        public override async Task Begin()
        {
            foreach (var animation in Animations)
            {
                await animation.Begin();
            }
        }
    }
}
