/*
 * Keeps a sheet in memory as rows of string cells, loaded from and saved to a UTF-8 text file with
 * one line per row and tab-separated cells. Open loads the file for the chosen access, ReadRow and
 * WriteRow work on the in-memory rows, and Close writes them back. Nothing reaches the disk before
 * Close, and then only in write modes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Read and ReadOnly behave the same in Open: both load an existing file and fail if it is
    /// missing.
    /// </summary>
    public enum ExcelOperatorAccess
    {
        Read,
        ReadOnly,
        Write,
        ReadWrite
    }

    /// <summary>
    /// Reads and writes the rows of an order/condition sheet. The sheet is kept as tab-separated
    /// text (one line a row), which spreadsheet programs open as a sheet.
    /// </summary>
    public class ExcelOperator
    {
        private readonly string _path;
        private readonly List<List<string>> _rows = new List<List<string>>();
        private bool _write;

        public ExcelOperator(string path)
        {
            _path = path;
        }

        public int FirstRow => 0;

        public int LastRow => _rows.Count - 1;

        public bool Open(ExcelOperatorAccess access, ref string errMsg)
        {
            try
            {
                _rows.Clear();
                // Write starts from an empty sheet even when the file exists, while ReadWrite
                // loads the file first. A missing file is an error only in the two read modes.
                _write = access == ExcelOperatorAccess.Write || access == ExcelOperatorAccess.ReadWrite;
                if (File.Exists(_path) && access != ExcelOperatorAccess.Write)
                {
                    foreach (var line in File.ReadAllLines(_path, Encoding.UTF8))
                    {
                        _rows.Add(line.Split('\t').ToList());
                    }
                }
                else if (!_write)
                {
                    errMsg = "file not found: " + _path;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public List<string> ReadRow(int row)
        {
            // Returns a copy, so changing it does not touch the sheet, and a row out of range
            // gives an empty list.
            return row >= 0 && row < _rows.Count ? new List<string>(_rows[row]) : new List<string>();
        }

        public void WriteRow(int row, int column, List<string> values)
        {
            // Rows and cells are padded as needed: writing ["x","y"] at row 2, column 1 of an
            // empty sheet gives two empty rows and then "", "x", "y". Null values are stored as
            // empty cells.
            while (_rows.Count <= row)
            {
                _rows.Add(new List<string>());
            }
            var cells = _rows[row];
            for (int i = 0; i < values.Count; i++)
            {
                while (cells.Count <= column + i)
                {
                    cells.Add(string.Empty);
                }
                cells[column + i] = values[i] ?? string.Empty;
            }
        }

        public void Close()
        {
            // Replaces the whole file with the in-memory rows. After a read-mode open nothing is
            // written.
            if (_write)
            {
                File.WriteAllLines(_path, _rows.Select(r => string.Join("\t", r)), Encoding.UTF8);
            }
        }
    }
}
