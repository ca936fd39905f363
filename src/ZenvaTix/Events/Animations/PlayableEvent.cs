/*
 * Fires the requestables of timed items whose times a playable crossed since its last update, in
 * the direction of travel. Listen converts previous and current progress into seconds. Without a
 * wrap it runs one span; after loops it finishes the current pass, replays whole passes, then runs
 * the partial pass into the new position. Backward runs walk Items from the last index, so firing
 * order follows the array order reversed.
 */
namespace ZenvaTix.Events.Animations
{
    public sealed class PlayableEvent : PlayableListener
    {
        public PlayableEventItem[] Items = new PlayableEventItem[0];

        private void RunAllForward()
        {
            foreach (var item in this.Items)
            {
                foreach (var requestable in item.Requestables)
                {
                    requestable.Request();
                }
            }
        }

        private void RunAllBackward()
        {
            var length = this.Items.Length;
            for (int i = length - 1; i >= 0; --i)
            {
                foreach (var requestable in this.Items[i].Requestables)
                {
                    requestable.Request();
                }
            }
        }

        private void RunForward(float left, float right)
        {
            foreach (var item in this.Items)
            {
                // Both bounds are inclusive, so an item exactly at either end fires.
                if (item.Time >= left && item.Time <= right)
                {
                    foreach (var requestable in item.Requestables)
                    {
                        requestable.Request();
                    }
                }
            }
        }

        private void RunBackward(float left, float right)
        {
            var length = this.Items.Length;
            for (int i = length - 1; i >= 0; --i)
            {
                var item = this.Items[i];
                if (item.Time >= left && item.Time <= right)
                {
                    foreach (var requestable in item.Requestables)
                    {
                        requestable.Request();
                    }
                }
            }
        }

        private void Run(float prev, float curr)
        {
            // Equal prev and curr count as forward, and items sitting exactly at that time still
            // fire.
            if (curr - prev < 0)
            {
                this.RunBackward(curr, prev);
            }
            else
            {
                this.RunForward(prev, curr);
            }
        }

        public override void Listen(Playable to, LoopMode loopMode = LoopMode.None)
        {
            var prev = to.PreviousProgress * to.Duration;
            var curr = to.Progress * to.Duration;

            // Without looping, or when no wrap happened, one span covers the whole move.
            if (loopMode == LoopMode.None)
            {
                this.Run(prev, curr);
            }
            else if (to.Loops == 0)
            {
                this.Run(prev, curr);
            }
            else
            {
                var loops = to.Loops;

                if (loops < 0)
                {
                    // A negative count means the playable wrapped past the start. This finishes
                    // the current pass down to 0, then replays -Loops - 1 full passes. For
                    // example, Loops -1 gives no full pass, then the final pass from the end down
                    // to curr.
                    this.RunBackward(0, prev);

                    loops = -loops - 1;

                    if (loopMode == LoopMode.Repeat)
                    {
                        for (int i = 0; i < loops; ++i)
                        {
                            this.RunAllBackward();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < loops; ++i)
                        {
                            // Yoyo full passes alternate direction, starting forward because the
                            // pass just finished ran backward.
                            if (i % 2 == 0) this.RunAllForward();
                            else this.RunAllBackward();
                        }
                    }

                    // The final partial pass runs from the end down to the current time, or in Yoyo
                    // after an odd loop count, up from 0 to it.
                    if (loopMode == LoopMode.Yoyo && to.Loops % 2 != 0) this.RunForward(0, curr);
                    else this.RunBackward(curr, to.Duration);
                }
                else
                {
                    // Forward!
                    this.RunForward(prev, to.Duration);

                    // The pass just finished counts as one loop. So Loops 2 in Repeat gives prev
                    // to the end, one full pass, then 0 to curr. In Yoyo, Loops 1 gives prev to
                    // the end, no full pass, then the end down to curr.
                    loops--;

                    if (loopMode == LoopMode.Repeat)
                    {
                        for (int i = 0; i < loops; ++i)
                        {
                            this.RunAllForward();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < loops; ++i)
                        {
                            // Yoyo full passes alternate, starting backward because the pass just
                            // finished ran forward.
                            if (i % 2 == 0) this.RunAllBackward();
                            else this.RunAllForward();
                        }
                    }

                    // The final partial pass runs up from 0 to the current time, or in Yoyo after an
                    // odd loop count, from the end down to it.
                    if (loopMode == LoopMode.Yoyo && to.Loops % 2 != 0) this.RunBackward(curr, to.Duration);
                    else this.RunForward(0, curr);
                }
            }
        }
    }
}
