using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORDALOR.Animations
{
    /// <summary>
    /// Runs its animations one after the other.
    /// </summary>
    public class StoryBoard
    {
        public List<ScaleToAnimation> Animations { get; } = new List<ScaleToAnimation>();

        public async Task Begin()
        {
            foreach (var animation in Animations)
            {
                await animation.Begin();
            }
        }
    }
}
