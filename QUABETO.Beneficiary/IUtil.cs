/*
 * Declares platform utilities for closing the app, logging exceptions, storage permissions and an
 * async SQLite connection.
 */
using SQLite;
using System;

namespace QUABETO.Beneficiary
{
    public interface IUtil
    {
        void Close_App();
        void LogError(Exception ex);
        SQLiteAsyncConnection GetAsyncConnection();
        void GetPermission();
        bool CheckStoragePermission();
    }
}
