/*
 * Gives a test one settable property per value type, from text and enums to a Type and a class,
 * plus two lists that AddChild and AddHandler fill in call order, so a test can read back what was
 * set and added.
 */
using System;
using System.Collections.Generic;
using Intuit.Jalrato.Foundations.Portability;
using Intuit.Jalrato.Foundations.Portability.Reflect;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Filters;
using Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers;

namespace ExceptionHandling.Tests
{
    /// <summary>
    /// A caller's class configured from XML: a property of each kind the configurator converts,
    /// and Add methods that take built members.
    /// </summary>
    public class Settings
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int Count { get; set; }
        public DayOfWeek Day { get; set; }
        public SpcfFilterDecision Decision { get; set; }
        public SpcfPostHandlingAction Action { get; set; }
        public SpcfSubStringFilterSearchOption SearchIn { get; set; }
        public SpcfPriority Priority { get; set; }
        public Type Kind { get; set; }
        public SpcfClass Clazz { get; set; }

        /// <summary>
        /// Readonly, so the list itself can't be replaced; children arrive only through AddChild,
        /// and a child Settings can hold its own children.
        /// </summary>
        public readonly List<Settings> Children = new List<Settings>();
        public readonly List<ISpcfExceptionHandler> Handlers = new List<ISpcfExceptionHandler>();

        public void AddChild(Settings child)
        {
            Children.Add(child);
        }

        /// <summary>
        /// Appends with no null or duplicate check, so each call adds one entry.
        /// </summary>
        public void AddHandler(ISpcfExceptionHandler handler)
        {
            Handlers.Add(handler);
        }
    }
}
