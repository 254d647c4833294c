// For the rule tests: table rows (and anything else) that one test puts in place for itself, and the steps
// that take them out again. The game's tables are statics shared by every test of the process, so Undo
// runs the steps, last first, when the test is done.
using System;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;

sealed class Restore
{
    readonly List<Action> m_Steps = new List<Action>();

    /// <summary>Puts Row into Table under Key; Undo puts back the row that was there, or none.</summary>
    public void SetRow<T>(GenericTable<T> Table, uint Key, T Row) where T : TableEntry
    {
        TableKey _Key = new TableKey(Key);
        T _Old;
        bool _HadOld = Table.m_Container.TryGetValue(_Key, out _Old);
        Table.m_Container[_Key] = Row;
        m_Steps.Add(() => { if (_HadOld) Table.m_Container[new TableKey(Key)] = _Old; else Table.m_Container.Remove(new TableKey(Key)); });
    }

    /// <summary>A step for Undo.</summary>
    public void Add(Action Step)
    {
        m_Steps.Add(Step);
    }

    public void Undo()
    {
        for (int i = m_Steps.Count - 1; i >= 0; i--)
            m_Steps[i]();
        m_Steps.Clear();
    }
}
