/*
 * Finds the data bindings on a WPF element and its visual descendants so their targets can be
 * re-read from their sources. An element's properties come from MarkupWriter and are split into
 * dependency and attached properties. BindingOperations is asked for a binding on each.
 * UpdateBindingTargetsRecursive gathers these over the visual tree, then calls UpdateTarget on
 * every one.
 */
using System.Windows.Data;
using System.Windows.Markup.Primitives;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

namespace ServiceControl.Misc
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Keeps only properties that hold a BindingExpression; unbound properties give null and
        /// are dropped, so an element with no bindings yields an empty list.
        /// </summary>
        public static List<BindingExpression> GetBindingExpressions(this DependencyObject element)
        {
            List<BindingExpression> expressions = new List<BindingExpression>();
            List<DependencyProperty> properties = new List<DependencyProperty>();
            properties.AddRange(GetDependencyProperties(element));
            properties.AddRange(GetAttachedProperties(element));

            foreach (DependencyProperty property in properties)
            {
                BindingExpression expression = BindingOperations.GetBindingExpression(element, property);
                if (null != expression)
                {
                    expressions.Add(expression);
                }
            }
            return expressions;
        }

        public static List<DependencyProperty> GetDependencyProperties(this DependencyObject element)
        {
            List<DependencyProperty> properties = new List<DependencyProperty>();
            MarkupObject markup = MarkupWriter.GetMarkupObjectFor(element);

            // A null markup object leaves the list empty instead of failing.
            if (null != markup)
            {
                foreach (MarkupProperty mp in markup.Properties)
                {
                    // Markup properties with no backing dependency property, such as plain CLR
                    // properties, are skipped.
                    if (null != mp.DependencyProperty)
                    {
                        properties.Add(mp.DependencyProperty);
                    }
                }
            }
            return properties;
        }

        public static List<DependencyProperty> GetAttachedProperties(this DependencyObject element)
        {
            List<DependencyProperty> properties = new List<DependencyProperty>();
            MarkupObject markup = MarkupWriter.GetMarkupObjectFor(element);

            if (null != markup)
            {
                foreach (MarkupProperty mp in markup.Properties)
                {
                    // Picks the attached properties, like Grid.Row, that the markup writer reports
                    // for this element.
                    if (mp.IsAttached)
                    {
                        properties.Add(mp.DependencyProperty);
                    }
                }
            }
            return properties;
        }

        public static void UpdateBindingTargetsRecursive(this DependencyObject element)
        {
            List<BindingExpression> expressions = new List<BindingExpression>();
            // The whole subtree is gathered first, so UpdateTarget runs only after the walk ends.
            GetBindingExpressionsRecursive(element, expressions);
            expressions.ForEach(e => e.UpdateTarget());
        }



        /// <summary>
        /// Depth-first, pre-order walk: an element's own expressions come before its children's, in
        /// child-index order, and only visual children are visited.
        /// </summary>
        private static void GetBindingExpressionsRecursive(DependencyObject element, List<BindingExpression> expressions)
        {
            expressions.AddRange(GetBindingExpressions(element));

            int childCount = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                GetBindingExpressionsRecursive(child, expressions);
            }
        }
    }
}
