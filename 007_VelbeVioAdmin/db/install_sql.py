# Writes the install wizard's files from schema.sql and data.sql (beside this script): one table
# definition per table in OUT/Table/<table>.xml, read by Install/Setup3 (Base.DataBase.DataWordType.
# XmlToDataBase), and the first-start rows in OUT/Value/<step>.xml, read by Install/Setup_End
# (XmlToDataBaseValue). Usage: python3 install_sql.py DB OUT; loads both files into the scratch
# database DB_installsql through the mariadb client and drops it at the end.
import os, subprocess, sys
import xml.etree.ElementTree as ET

db, out = sys.argv[1] + "_installsql", sys.argv[2]
here = os.path.dirname(os.path.abspath(__file__))
NIL = "{http://www.w3.org/2001/XMLSchema-instance}nil"


def sql(query, source=None):
    """Runs query (or the file source) in the scratch database; rows as lists of (name, value or None)."""
    res = subprocess.run(["mariadb", "--xml", db] + ([] if source else ["-e", query]), check=True,
                         stdin=open(source, "rb") if source else None, capture_output=True).stdout
    if source:
        return []
    # A carriage return inside a value would be read back as a plain line end.
    root = ET.fromstring(res.replace(b"\r", b"&#13;"))
    return [[(f.get("name"), None if f.get(NIL) == "true" else (f.text or "")) for f in r] for r in root.iter("row")]


def esc(s):
    return s.replace("&", "&amp;").replace("<", "&lt;").replace(">", "&gt;").replace('"', "&quot;").replace("\r", "&#13;")


subprocess.run(["mariadb", "-e", "DROP DATABASE IF EXISTS `%s`; CREATE DATABASE `%s` CHARACTER SET utf8mb4" % (db, db)], check=True)
sql(None, os.path.join(here, "schema.sql"))
sql(None, os.path.join(here, "data.sql"))
cols, index = {}, {}
for r in sql("SELECT c.TABLE_NAME, COLUMN_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_SCALE, IS_NULLABLE, COLUMN_DEFAULT, EXTRA"
             " FROM information_schema.COLUMNS c JOIN information_schema.TABLES t"
             " ON t.TABLE_SCHEMA=c.TABLE_SCHEMA AND BINARY t.TABLE_NAME=c.TABLE_NAME WHERE c.TABLE_SCHEMA=DATABASE() AND TABLE_TYPE='BASE TABLE' ORDER BY c.TABLE_NAME, ORDINAL_POSITION"):
    cols.setdefault(r[0][1], []).append([v for _, v in r[1:]])
for r in sql("SELECT TABLE_NAME, INDEX_NAME, COLUMN_NAME FROM information_schema.STATISTICS"
             " WHERE TABLE_SCHEMA=DATABASE() AND INDEX_NAME<>'PRIMARY' ORDER BY TABLE_NAME, INDEX_NAME, SEQ_IN_INDEX"):
    index.setdefault(r[0][1], {}).setdefault(r[1][1], []).append(r[2][1])

# Column types as DataWordType.WordTypeString reads them; a generated column becomes a plain one.
TYPES = {"int": "Int", "tinyint": "Int", "smallint": "Int", "mediumint": "Int", "bigint": "Int", "varchar": "String",
         "char": "String", "text": "Ntext", "mediumtext": "Ntext", "longtext": "Ntext", "datetime": "DateTime",
         "date": "DateTime", "decimal": "Decimal"}
os.makedirs(os.path.join(out, "Table"), exist_ok=True)
os.makedirs(os.path.join(out, "Value"), exist_ok=True)
for table, fields in cols.items():
    x = ['<?xml version="1.0" encoding="utf-8" ?>', "<root>", '    <database tablename="%s" isdel="1">' % table, "        <fields>"]
    for name, dtype, length, scale, nullable, default, extra in fields:
        if "auto_increment" in extra:
            x.append('            <field fieldname="%s" identity="1"></field>' % name)
            continue
        ftype = TYPES[dtype]
        attrs = 'fieldname="%s" fieldtype="%s" length="%s"' % (name, ftype, length if ftype == "String" else 4)
        attrs += ' number="%s"' % scale if ftype == "Decimal" else ""
        attrs += ' null="0"' if nullable == "NO" else ""
        if default is None or default == "NULL" or "GENERATED" in extra:
            x.append("            <field %s></field>" % attrs)
        else:
            x.append("            <field %s><default>%s</default></field>" % (attrs, esc("datetime" if ftype == "DateTime" else default)))
    x.append("        </fields>")
    if table in index:
        x.append("        <indexs>")
        for iname, icols in index[table].items():
            x.append('            <index name="%s">%s</index>' % (iname, "".join('<field name="%s" descending="0" issncluded="1" />' % c for c in icols)))
        x.append("        </indexs>")
    x += ["    </database>", "</root>", ""]
    open(os.path.join(out, "Table", table + ".xml"), "w", encoding="utf-8").write("\n".join(x))


# The rows go to the file of the Setup_End step that names them; the wizard itself makes the
# super administrator role (Setup3) and the administrator (Setup4).
def step(table):
    for head, name in (("Manager_Users", None), ("Manager_Roles", None), ("WebSiteInfo", "WebSiteInfo"), ("Manager_Menu", "Menu"),
                       ("Tem_Mdb", "Tem_Mdb"), ("Tem_", "Tem_StyleModule"), ("Content_", "Content_Model"),
                       ("Manager_Page", "Page"), ("All_", "All_Users")):
        if table.startswith(head):
            return name
    return "Other"


values = {n: [] for n in ("WebSiteInfo", "Menu", "Tem_StyleModule", "Content_Model", "Tem_Mdb", "Page", "All_Users", "Other")}
for table, fields in cols.items():
    rows = step(table) and sql("SELECT * FROM `%s`" % table)
    if not rows:
        continue
    kinds = {f[0]: ("GENERATED" in f[6], TYPES[f[1]]) for f in fields}
    x = ['  <table tablename="%s">' % table]
    for r in rows:
        x.append("    <sql>\n      <fields>")
        for name, v in r:
            generated, ftype = kinds[name]
            if v is not None and not generated:
                kind = ' Type="Int"' if ftype == "Int" else ' Type="DateTime"' if ftype == "DateTime" else ""
                x.append("        <%s%s>%s</%s>" % (name, kind, esc(v), name))
        x.append("      </fields>\n    </sql>")
    x.append("  </table>")
    values[step(table)] += x
for name, x in values.items():
    x = ['<?xml version="1.0" encoding="utf-8" ?>', "<database>"] + x + ["</database>", ""]
    open(os.path.join(out, "Value", name + ".xml"), "w", encoding="utf-8").write("\n".join(x))
subprocess.run(["mariadb", "-e", "DROP DATABASE `%s`" % db], check=True)
