-- Schema of BC.s3d, the browser cleaner's record of the add-ons the user switched off
-- (frmAddonsNewUI.SaveIndividual writes it, GetDisableItemsList reads it).
-- The detail id columns are the row's own id: a switched-off add-on has one detail row, with the
-- same id.
CREATE TABLE disabled_addon_list (
    id INTEGER PRIMARY KEY,
    addon_name TEXT,
    type INTEGER,
    browser INTEGER,
    publisher TEXT,
    IE_Firefox_detail_id INTEGER AS (id),
    Opera_GoogleChrome_detail_id INTEGER AS (id)
);
CREATE TABLE disabled_addon_detail (
    id INTEGER PRIMARY KEY,
    zipped_code BLOB,
    backup_filename TEXT,
    addon_path TEXT,
    addon_folder_delete TEXT
);
-- The switched-off add-ons with their backups; enumIntegrityCheckType 0 is
-- eIntegrityCheckType.Manual.
CREATE VIEW tblIntegrityCheck AS
    SELECT l.id, l.addon_name, l.type, l.browser, l.publisher,
           d.zipped_code, d.backup_filename, d.addon_path, d.addon_folder_delete,
           0 AS enumIntegrityCheckType
    FROM disabled_addon_list l LEFT JOIN disabled_addon_detail d ON d.id = l.id;
