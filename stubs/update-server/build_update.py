#!/usr/bin/env python3
"""Stand-in for the update server's files (the server can't be had here): builds in OUTPUT_DIR
everything start.sh serves.

  spyware_2.zip       the newer definitions: the database that the engine's
                      Data/Definitions/build_ts_archive.py ships in TS.archive (version 1), raised
                      to version 2 with one more test threat (the file
                      /tmp/security-test-threats/filepath-threat-2.txt, under the keys that
                      build_ts_archive.py gives filepath-threat.txt), packed the same way (ZIP,
                      no password, fixed date). Its entry is Spyware.db: cUpdator.InstallCompleteDatabase
                      unpacks it into the database folder and renames every "*.db" to Spyware.sdb.
  setup.exe           stand-in for the program's installer (the real one can't be had): a small
                      program, compiled here with mcs, that appends its arguments to
                      <temp>/security-setup.log. cUpdator starts it when an ini offers it.
  update.ini          this folder's update.ini with Size and Sha1 of [MAIN] and [Database] set to
                      those of setup.exe and spyware_2.zip as built here (sqlite's version goes
                      into the database's bytes). It offers the definitions, not the installer.
  update-app.ini      the same with AppVersion 99.0.0.0: it offers the installer.
  pb.ini              update ini of the partner products (appSettings ASO, DriverUpdater,
                      RegCleanPro; cUpdator.CheckForUpdateForPB): [MAIN] Url and Size of setup.exe.
  yarascanpaths.ini   this folder's file (appSettings YaraParameter).
  site.html           this folder's page, for the web-page addresses of the appSettings.

Usage: build_update.py OUTPUT_DIR.  Every run gives the same spyware_2.zip on the same machine
(setup.exe differs by its build id).
"""
import hashlib
import importlib.util
import io
import os
import re
import shutil
import sqlite3
import subprocess
import sys
import tempfile
import zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
ENGINE_SCRIPT = os.path.join(HERE, "..", "..", "002_ScanEngine", "src", "ScanEngine", "Data", "Definitions",
                             "build_ts_archive.py")
ARCHIVE_NAME = "spyware_2.zip"
DATABASE_VERSION = 2
DATABASE_DATE = "2024-02-01"
NEW_THREAT = (5, 2, 1, "Test.SecurityTest.FilePath2")


def load_engine_script():
    spec = importlib.util.spec_from_file_location("build_ts_archive", ENGINE_SCRIPT)
    module = importlib.util.module_from_spec(spec)
    spec.loader.exec_module(module)
    return module


def build_database(path):
    engine = load_engine_script()
    engine.build_database(path)
    db = sqlite3.connect(path)
    db.execute("INSERT INTO SpywareDetails (SpywareId, Threat_Level, Category, SpywareName, Deleted) "
               "VALUES (?, ?, ?, ?, 0)", NEW_THREAT)
    db.execute("INSERT INTO FilePaths (uiID, ulCRC64) VALUES (?, ?)",
               (NEW_THREAT[0], engine.pack_checksums([engine.crc64(k.replace("threat.txt", "threat-2.txt").encode("utf-8"))
                                                       for k in engine.FILEPATH_THREAT_KEYS])))
    # The version table's name is lower case: cSQliteFunction.doesTableExist looks the lowered name
    # up in sqlite_master, which compares exactly (SQL text finds it under any case).
    db.execute("ALTER TABLE VersionDetails RENAME TO versiondetails_old")
    db.execute("ALTER TABLE versiondetails_old RENAME TO versiondetails")
    db.execute("UPDATE versiondetails SET Version = ?, Date = ?", (DATABASE_VERSION, DATABASE_DATE))
    db.commit()
    db.execute("VACUUM")
    db.close()


def build_archive(output_dir):
    with tempfile.TemporaryDirectory() as work:
        db_path = os.path.join(work, "Spyware.db")
        build_database(db_path)
        with open(db_path, "rb") as f:
            data = f.read()
    buffer = io.BytesIO()
    with zipfile.ZipFile(buffer, "w", zipfile.ZIP_DEFLATED) as archive:
        entry = zipfile.ZipInfo("Spyware.db", date_time=(2024, 2, 1, 0, 0, 0))
        entry.compress_type = zipfile.ZIP_DEFLATED
        archive.writestr(entry, data)
    data = buffer.getvalue()
    with open(os.path.join(output_dir, ARCHIVE_NAME), "wb") as f:
        f.write(data)
    return len(data), hashlib.sha1(data).hexdigest()


SETUP_SOURCE = """// Stand-in for the program's installer, which can't be had: records that it was started.
using System;
using System.IO;

static class Setup
{
    static int Main(string[] args)
    {
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "security-setup.log"),
            "setup.exe " + string.Join(" ", args) + Environment.NewLine);
        return 0;
    }
}
"""


def build_setup(output_dir):
    with tempfile.TemporaryDirectory() as work:
        source = os.path.join(work, "setup.cs")
        with open(source, "w", encoding="ascii") as f:
            f.write(SETUP_SOURCE)
        subprocess.run(["mcs", "-nologo", "-out:" + os.path.join(output_dir, "setup.exe"), source], check=True)
    with open(os.path.join(output_dir, "setup.exe"), "rb") as f:
        data = f.read()
    return len(data), hashlib.sha1(data).hexdigest()


def set_values(text, section_name, values):
    section = re.search(r"^\[%s\][^\[]*" % section_name, text, re.M)
    body = section.group(0)
    for key, value in values.items():
        body = re.sub(r"^%s=.*$" % key, "%s=%s" % (key, value), body, flags=re.M)
    return text[:section.start()] + body + text[section.end():]


def write_ini(output_dir, name, text):
    with open(os.path.join(output_dir, name), "w", encoding="ascii", newline="\r\n") as f:
        f.write(text)


def write_inis(output_dir, setup, archive):
    with open(os.path.join(HERE, "update.ini"), encoding="ascii") as f:
        text = f.read()
    text = set_values(text, "MAIN", {"Size": setup[0], "Sha1": setup[1]})
    text = set_values(text, "Database", {"Size": archive[0], "Sha1": archive[1]})
    write_ini(output_dir, "update.ini", text)
    write_ini(output_dir, "update-app.ini", set_values(text, "MAIN", {"AppVersion": "99.0.0.0"}))
    write_ini(output_dir, "pb.ini", "[MAIN]\nUrl=http://127.0.0.1:8765/setup.exe\nSize=%d\n" % setup[0])


def main():
    if len(sys.argv) != 2:
        print(__doc__)
        return 2
    output_dir = sys.argv[1]
    os.makedirs(output_dir, exist_ok=True)
    archive = build_archive(output_dir)
    setup = build_setup(output_dir)
    write_inis(output_dir, setup, archive)
    for name in ("yarascanpaths.ini", "site.html"):
        shutil.copyfile(os.path.join(HERE, name), os.path.join(output_dir, name))
    print("%s: %d bytes, sha1 %s" % (ARCHIVE_NAME, archive[0], archive[1]))
    print("setup.exe: %d bytes, sha1 %s" % setup)
    return 0


if __name__ == "__main__":
    sys.exit(main())
