#!/usr/bin/env bash
# Site check: starts the site with run-site.sh on a fresh database (velbevio_ci) and, through the
# admin's own pages with curl, logs in with the first-start password (captcha read by tesseract),
# checks that a wrong password is refused, then adds a content model, a category, an article (and asks
# for its title's keywords), a role and a manager and finds each in the pages' lists; a member registers and logs in through
# the member pages. Stops the site at the end.
set -uo pipefail
cd "$(dirname "$0")/.."
top=$PWD
work=$(mktemp -d)
export SITE=$work/site DB=velbevio_ci PORT=8090 FCGI_PORT=9090
base=http://127.0.0.1:$PORT/Admin
jar=$work/admin.jar
failed=0

cleanup() { bash "$top/run-site.sh" stop >/dev/null 2>&1; rm -rf "$work"; }
trap cleanup EXIT

fail() { echo "FAIL: $1"; [ -n "${2:-}" ] && echo "  output: $(head -c 400 "$2")"; failed=1; }
pass() { echo "ok:   $1"; }

# readcode IMAGE: reads a captcha one character at a time (VerifyCode draws each 15 pixels after the last, from x=6).
readcode() {
  local k
  for k in 0 1 2 3; do
    convert "$1" -crop 15x22+$((5 + k * 15))+1 +repage -colorspace Gray -resize 400% -threshold 50% -bordercolor white -border 20 png:- \
      | tesseract stdin - --psm 10 -c tessedit_char_whitelist=23456789ABCDEFGHJKMNPQRSTUVWXYZ 2>/dev/null | tr -d ' \n' | head -c1
  done
}

# login USER PASS JAR: logs in; a misread captcha is only a new try (it does not count against
# the manager). Prints the final http code and redirect; the page stays in $work/login.html.
login() {
  local i code out
  for i in $(seq 1 30); do
    rm -f "$3"
    curl -s -c "$3" -b "$3" -o "$work/code.jpg" "$base/ValidateCode.aspx"
    code=$(readcode "$work/code.jpg")
    [ ${#code} -eq 4 ] || continue
    out=$(curl -s -c "$3" -b "$3" -o "$work/login.html" -w '%{http_code} %{redirect_url}' \
      --data-urlencode "UserName=$1" --data-urlencode "PassWord=$2" --data-urlencode "ValidateCode=$code" "$base/Login.aspx")
    grep -q "验证码" "$work/login.html" && continue
    echo "$out"; return 0
  done
  echo "captcha never read"
}

# post PAGE DATA...: an admin request as the pages' script sends it (POST, same-host Referer)
post() { local page=$1; shift; curl -s -b "$jar" -c "$jar" -H "Referer: $base/Main.aspx" "$@" "$base/$page" > "$work/out.txt"; }

if ! mariadb -e "select 1" >/dev/null 2>&1; then service mariadb start || service mysql start; fi
mariadb -e "DROP DATABASE IF EXISTS $DB"
bash run-site.sh || { echo "FAIL: the site did not start"; exit 1; }

# 1. The manager logs in with the first-start password; a wrong password is refused.
r=$(login admin wrong-password "$work/wrong.jar")
if [[ "$r" == *Default.aspx* ]] || ! grep -q "登录失败" "$work/login.html"; then fail "wrong password refused ($r)" "$work/login.html"; else pass "wrong password refused"; fi
r=$(login admin velbevio "$jar")
if [[ "$r" == 302*Default.aspx* ]]; then pass "admin logs in"; else fail "admin logs in ($r)" "$work/login.html"; echo "site check failed"; exit 1; fi

# 2. A content model for the articles (Content/Model/Add), then a category bound to it.
post Content/Model/Add.aspx --data "action=save&type=0&modelName=CiArticle&description=CI&tableName=ciarti&filename="
model=$(grep -o "flexReload(null,'[0-9]*')" "$work/out.txt" | grep -o "[0-9][0-9]*")
[ -n "$model" ] && pass "content model added (id $model)" || fail "content model added" "$work/out.txt"

post Category/Add_Two.aspx --data "action=save&parentid=0&CateType=0&Type=0&Modelid=${model:-0}&FieldID=${model:-0}" --data-urlencode "ClassName=CiNews"
grep -q "添加成功" "$work/out.txt" && pass "category added" || fail "category added" "$work/out.txt"
post Category/Lists.aspx
cat=$(grep -o '"Classid": [0-9]*,"ClassName":"CiNews"' "$work/out.txt" | grep -o "[0-9][0-9]*" | head -1)
[ -n "$cat" ] && pass "category list shows CiNews (id $cat)" || fail "category list shows CiNews" "$work/out.txt"

# 3. An article in the category: the add form names the title field, the save posts it.
post Arti/Add.aspx --data "classid=${cat:-0}&Type=0"
title=$(grep -o 'name="Title_[0-9]*"' "$work/out.txt" | head -1 | sed 's/name="//; s/"//')
[ -n "$title" ] && pass "article form ($title)" || fail "article form" "$work/out.txt"
post Arti/Add.aspx --data "action=save&classid=${cat:-0}&Type=0&id=0" --data-urlencode "${title:-Title}=CI first article"
grep -q "添加成功" "$work/out.txt" && pass "article added" || fail "article added" "$work/out.txt"
post Arti/Lists.aspx --data "classID=${cat:-0}&Type=0"
grep -q "CI first article" "$work/out.txt" && pass "article list shows the article" || fail "article list shows the article" "$work/out.txt"
# The article form's keyword link answers the keywords of the posted title.
post "AdminFun/ContentKeyword.aspx?modelId=${model:-0}&type=1&num=20&minsize=2" --data-urlencode "${title:-Title}=北京冬季奥运会开幕式精彩纷呈"
grep -q "奥运会" "$work/out.txt" && pass "keywords of a title" || fail "keywords of a title" "$work/out.txt"

# 4. A role, then a manager in it; both appear in their lists and the new manager logs in.
post Manager/Roles/Add.aspx --data "action=save" --data-urlencode "roleName=CiEditors" --data-urlencode "roleDescription=CI role"
grep -q "添加成功" "$work/out.txt" && pass "role added" || fail "role added" "$work/out.txt"
post Manager/Roles/Lists.aspx
role=$(grep -o '"cell":\["[0-9]*","CiEditors"' "$work/out.txt" | grep -o "[0-9][0-9]*" | head -1)
[ -n "$role" ] && pass "role list shows CiEditors (id $role)" || fail "role list shows CiEditors" "$work/out.txt"

post Manager/Users/Add.aspx --data "action=save&RoleIDS=${role:-0}&DepartmentID=0" --data-urlencode "UserName=ci_editor" --data-urlencode "UserPass=ci-pass-1" --data-urlencode "Email=ci@example.org"
grep -q "添加成功" "$work/out.txt" && pass "manager added" || fail "manager added" "$work/out.txt"
post Manager/Users/Lists.aspx
grep -q '"ci_editor"' "$work/out.txt" && pass "manager list shows ci_editor" || fail "manager list shows ci_editor" "$work/out.txt"
r=$(login ci_editor ci-pass-1 "$work/editor.jar")
[[ "$r" == 302*Default.aspx* ]] && pass "new manager logs in" || fail "new manager logs in ($r)" "$work/login.html"

# 5. A member registers through the member pages (captcha of User/CheckCode.aspx), logs in, and
# a wrong password is refused; a misread captcha is only a new try.
member() {
  local i code out
  for i in $(seq 1 30); do
    curl -s -c "$work/member.jar" -b "$work/member.jar" -o "$work/mcode.jpg" "http://127.0.0.1:$PORT/User/CheckCode.aspx"
    code=$(readcode "$work/mcode.jpg")
    [ ${#code} -eq 4 ] || continue
    out=$(curl -s -c "$work/member.jar" -b "$work/member.jar" -H "Referer: http://127.0.0.1:$PORT/User/Login.aspx" \
      --data "$1" --data-urlencode "$2=$code" "http://127.0.0.1:$PORT/User/Ajax/Load.aspx")
    { [ -z "$out" ] || [[ "$out" == *验证码错误* ]]; } && continue
    echo "$out"; return 0
  done
  echo "captcha never read"
}
r=$(member "action=reg&UserName=cimember1&Password=ci-member-1&Email=member@example.org" ValidateCode)
[[ "$r" == *'"start":"1"'* ]] && pass "member registers" || fail "member registers ($r)"
r=$(member "action=login&username=cimember1&password=wrong-password" verifycode)
[[ "$r" == *'"start":"2"'* ]] && pass "member wrong password refused" || fail "member wrong password refused ($r)"
r=$(member "action=login&username=cimember1&password=ci-member-1" verifycode)
[[ "$r" == *'"start":"1"'* ]] && pass "member logs in" || fail "member logs in ($r)"
curl -s -b "$work/member.jar" -o "$work/out.txt" "http://127.0.0.1:$PORT/User/Default.aspx" -w '%{http_code}' | grep -q 200 \
  && pass "member home page opens" || fail "member home page opens" "$work/out.txt"
post User/Lists.aspx --data "username=cimember1"
grep -q '"cimember1"' "$work/out.txt" && pass "member list shows cimember1" || fail "member list shows cimember1" "$work/out.txt"

if [ $failed -ne 0 ]; then echo "site check failed"; exit 1; fi
echo "site check passed"
