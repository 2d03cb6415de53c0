/*
 * Serializable Team record that holds only an integer Id and a string IdNumber.
 */
using System;

namespace Common.Model
{
    [Serializable]
    public class Team
    {
        public int Id { get; set; }
        public string IdNumber { get; set; }

    }
}
