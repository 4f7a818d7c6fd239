/*
 * Tests two shared helpers: the repeating thumbstick check in InputState, driven by setting its
 * pad states and elapsed time by hand, and the division problems MathProblems generates.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Xunit;

namespace Puzzlez.Tests
{
    public class SharedHelpersTests
    {
        [Fact]
        public void AHeldStickRepeatsThoughACentredDirectionWasAskedFirst()
        {
            InputState input = new InputState();
            GamePadState heldRight = new GamePadState(new GamePadThumbSticks(Vector2.UnitX, Vector2.Zero), new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            input.LastGamePadStates[0] = heldRight;
            input.CurrentGamePadStates[0] = heldRight;
            // elapsedTime is private, so reflection puts 0.2 seconds into it before the stick is
            // read.
            typeof(InputState).GetField("elapsedTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(input, 0.2f);
            PlayerIndex player;

            // The stick is held right in both states, so asking about Left fails. That failed
            // check must not use up the repeat, which the Right check then gets.
            Assert.False(input.ThumbPadMoveLeftDZ(InputState.Direction.Left, PlayerIndex.One, false, true, out player));
            Assert.True(input.ThumbPadMoveLeftDZ(InputState.Direction.Right, PlayerIndex.One, false, true, out player));
            // The repeat used up the window until the delay runs out again.
            Assert.False(input.ThumbPadMoveLeftDZ(InputState.Direction.Right, PlayerIndex.One, false, true, out player));
        }

        [Fact]
        public void DivisionProblemsFromZeroUpNeverDivideByZeroAndComeOutWhole()
        {
            List<MathProblemType> divisions = new MathProblems(0, 3, 400).MathProblemsList.FindAll(p => p.ProblemOperator == MathProblemType.Operator.divide);

            Assert.NotEmpty(divisions);
            Assert.All(divisions, p => Assert.NotEqual(0, p.NumberTwo));
            // Every divisor is non-zero and divides its dividend exactly, even though the range
            // begins at 0.
            Assert.All(divisions, p => Assert.Equal(0, p.NumberOne % p.NumberTwo));
        }
    }
}
