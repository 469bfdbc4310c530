using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using QuaternionGame;
using Xunit;

// Game1 keeps its state in static fields: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaternionGame.Tests
{
    /// <summary>
    /// Game1 as the program runs it, with its protected click handlers and private state reachable
    /// from the tests.
    /// </summary>
    public class TestGame : Game1
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public TestGame()
        {
            RunOneFrame();
        }

        public string State => Get(this, "currentState").ToString();

        public static object Get(object owner, string name)
        {
            Type type = owner.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, Any);
                type = type.BaseType;
            }
            return field.GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            Type type = owner.GetType();
            while (type.GetField(name, Any) == null)
                type = type.BaseType;
            type.GetField(name, Any).SetValue(owner, value);
        }

        /// <summary>Runs the delegates a Button or ButtonNonComponent holds, as its click does.</summary>
        public static void Click(object button)
        {
            ((Delegate)Get(button, "onClickMethodList")).DynamicInvoke();
        }

        public void Frames(int count, params Keys[] keys)
        {
            SetKeys(keys);
            for (int i = 0; i < count; i++)
                RunOneFrame();
            SetKeys();
        }

        public static void SetKeys(params Keys[] keys)
        {
            typeof(Keyboard).GetMethod("SetKeys", Any).Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>Puts a still player bullet at the point and runs a frame.</summary>
        public void Shoot(Vector3 at)
        {
            Game1.playerBulletsInPlay.Add(new Bullet(Game1.redBulletModel, at, Vector3.Zero, Vector3.Zero, Matrix.Identity, 1f));
            RunOneFrame();
        }

        public void PlayGame()
        {
            StartClicked();
            RunOneFrame();
        }
    }
}
