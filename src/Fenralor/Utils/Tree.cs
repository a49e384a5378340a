using System;
using System.Collections.Generic;

namespace Fenralor.Utils
{
    /// <summary>
    /// A tree of data, each node holding its children.
    /// </summary>
    public class Tree<T>
    {
        public Tree(T data)
        {
            this.Data = data;
            this.Children = new List<Tree<T>>();
        }

        public T Data { get; private set; }

        public List<Tree<T>> Children { get; private set; }

        /// <summary>
        /// Makes a tree of the same shape, with each node's data converted.
        /// </summary>
        public Tree<U> ConvertToTree<U>(Func<T, U> convert)
        {
            var tree = new Tree<U>(convert(this.Data));
            foreach (var child in this.Children)
            {
                tree.Children.Add(child.ConvertToTree(convert));
            }
            return tree;
        }
    }
}
